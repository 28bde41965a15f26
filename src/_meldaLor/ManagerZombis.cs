/*
 * Keeps a fixed pool of 20 zombies and turns bullet hits, grenade blasts, suicides and player
 * contact into kills, score, money and blood or gore effects. The methods must run in order: the
 * constructor creates the blood object, LoadContent loads the materials and textures and builds
 * every zombie as inactive, and LoadParticulas builds the gore explosion manager and stores the
 * physics simulation. Update, ImpactoZombi and dañoJugador all rely on both load steps having run.
 * The loops only visit indexes below maximosZombis, while the CambiaZombi methods change all 20
 * slots and reset that limit to 15. clear disposes the loaded assets, and the array must then be
 * loaded again before any other call.
 */
using DigitalRune.Geometry.Collisions;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Physics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;


namespace _meldaLor
{
    /// <summary>
    /// Owns the zombie array and the shared effects. Score, money and the kill total go to the
    /// static DatoGeneralesStaticos fields, so every kill path here also changes global game state.
    /// </summary>
    public class ManagerZombis
    {
        // Modelo básico para los zombis
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect;
        /// <summary>
        /// Slot i of zombis is built with effect number i+1 in LoadContent, so each zombie has its
        /// own lighting effect even where body textures are shared.
        /// </summary>
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect2;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect3;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect4;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect5;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect6;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect7;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect8;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect9;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect10;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect11;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect12;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect13;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect14;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect15;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect16;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect17;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect18;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect19;
        private SynapseGaming.LightingSystem.Effects.Forward.LightingEffect effect20;

        /// <summary>
        /// Upper bound of every loop in this class. It can be at most 20, the length of zombis, or
        /// indexing throws. Slots at or above this value are never updated, hit-tested or counted,
        /// even if PreparaNuevoZombi activated them.
        /// </summary>
        public int maximosZombis = 15;

        /// <summary>
        /// The four normal body textures are shared in a repeating cycle across the 20 slots rather
        /// than one per zombie.
        /// </summary>
        Texture2D zombiTextura; // Textura del zombi
        Texture2D zombiTextura2; // Textura del zombi
        Texture2D zombiTextura3; // Textura del zombi
        Texture2D zombiTextura4; // Textura del zombi
        Texture2D zombiTexturaInviSible; // Textura del zombi Invisible
        Texture2D zombiTexturaMonje; // Textura del zombi monge
        Texture2D zombiTexturaRadiactivo; // Textura del zombi radioactivo

        /// <summary>
        /// Null until LoadContent runs and again after clear. Every method that indexes it throws
        /// NullReferenceException in those windows.
        /// </summary>
        public Zombi[] zombis;            // Los zombis del juego

        /// <summary>
        /// Created only in LoadParticulas, so Update and any kill that spawns gore need that call
        /// first. It is set to null in clear.
        /// </summary>
        ManagerExplosionZombis _explosionZombi; // Las explisiones de los zombis

        Sangre sangre; // Sangre que se crea cuando las balas imrpactan en el body del zombi

        Texture2D _texturaTrozoCarne; // Textura de los trozos de carne
        Texture2D _texturaTrozoCarne2; // Textura de los trozos de carne2
        Texture2D _texturaTrozoCarne3; // Textura de los trozos de carne3
        Texture2D _texturaTrozoCarne4; // Textura de los trozos de carne4


        /// <summary>
        /// One kind for the whole pool, not per zombie. ImpactoZombi and compruebaDañoGranadaZombis
        /// branch on it, and the CambiaZombi methods do not set it, so callers must keep it
        /// matching the textures they choose.
        /// </summary>
        typeZombiStyle tipoZombi = typeZombiStyle.normal;
        /// <summary>
        /// Holds the result of the most recent matching bullet hit. A shot that hits no live zombie
        /// leaves the earlier value in place.
        /// </summary>
        bool impactoCabeza;
        // Hacemos publica la indicación del impacto del zombi en la cabeza
        public bool GetImpactoEnCabeza
        {
            get { return impactoCabeza; }
        }
        public typeZombiStyle TipoZombi // El tipo de zombi que creamos en el siguiente nivel
        {
            get { return tipoZombi; }
            set { tipoZombi = value; }
        }
        // Si el monje tiene o no escudo
        public bool DañoBalaMonje 
        {
            // Set to true in dañoJugador when any zombie reports a bullet hit on the player.
            // Nothing in this class sets it back to false, so the caller must clear it.
            get;
            set;
        }


        // Simultor físico
        private Simulation _simulacion;
        // Objeto que nos indicará si hay contacto
        private ContactSet contacto;
        /// <summary>
        /// The blood object is created here, not in LoadContent, so LoadParticulas can load its
        /// content. clear replaces it with a new empty one.
        /// </summary>
        public ManagerZombis()
        {
            sangre = new Sangre();
           
        }


        /// <summary>
        /// Only game, content, device, spriteBatch, _simu, posicionInicio, sceneInterface and
        /// resource reach the zombies. Each zombie gets the id 1 and the fixed body scale (2.4,
        /// 3.5, 0.1) rather than the identificacion and escala arguments. The simulation passed
        /// here is not stored; _simulacion is set in LoadParticulas.
        /// </summary>
        public void LoadContent(
            Microsoft.Xna.Framework.Game game,
            ContentManager content,
            GraphicsDevice device,
            SpriteBatch spriteBatch,
            Simulation _simu,
            int identificacion,
            Vector3 posicionInicio,
            Vector3 escala,
            SceneInterface sceneInterface,
            BillboardResource resource
            )
        {

            // Twenty materials are loaded by asset name, one for each slot of the pool.
            effect = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi");
            effect2 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi2");
            effect3 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi3");
            effect4 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi4");
            effect5 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi5");
            effect6 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi6");
            effect7 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi7");
            effect8 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi8");
            effect9 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi9");
            effect10 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi10");
            effect11 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi11");
            effect12 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi12");
            effect13 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi13");
            effect14 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi14");
            effect15 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi15");
            effect16 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi16");
            effect17 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi17");
            effect18 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi18");
            effect19 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi19");
            effect20 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("MaterialZombi20");

            // Zombie1 to Zombie4 are the normal skins. Zombie5, Zombie6 and Zombie7 go to the
            // radioactive, invisible and monk fields, in that order.
            zombiTextura = content.Load<Texture2D>("Zombie1");
            zombiTextura2 = content.Load<Texture2D>("Zombie2");
            zombiTextura3 = content.Load<Texture2D>("Zombie3");
            zombiTextura4 = content.Load<Texture2D>("Zombie4");
            zombiTexturaRadiactivo = content.Load<Texture2D>("Zombie5");
            zombiTexturaInviSible = content.Load<Texture2D>("Zombie6");
            zombiTexturaMonje = content.Load<Texture2D>("Zombie7");

            // The pool size is fixed at 20 here. Every slot below is filled, so the CambiaZombi
            // methods can index all 20 without null checks.
            zombis = new Zombi[20];


            // Slot i gets effect number i+1 and normal texture number (i mod 4)+1. For example,
            // slot 6 gets effect7 and zombiTextura3. All slots start at posicionInicio.
            zombis[0] = new Zombi(game, content, device,
                        spriteBatch, _simu, 1, posicionInicio,
                        new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect, zombiTextura);
            // Every zombie starts inactive with its character controller off, so it takes no part
            // in physics until PreparaNuevoZombi enables it.
            zombis[0].zombiActivo = false;
            zombis[0].CharacterController.Enabled = false;

            zombis[1] = new Zombi(game, content, device,
                        spriteBatch, _simu, 1, posicionInicio,
                        new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect2, zombiTextura2);
            zombis[1].zombiActivo = false;
            zombis[1].CharacterController.Enabled = false;

            zombis[2] = new Zombi(game, content, device,
                       spriteBatch, _simu, 1, posicionInicio,
                       new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect3, zombiTextura3);
            zombis[2].zombiActivo = false;
            zombis[2].CharacterController.Enabled = false;

            zombis[3] = new Zombi(game, content, device,
                        spriteBatch, _simu, 1, posicionInicio,
                        new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect4, zombiTextura4);
            zombis[3].zombiActivo = false;
            zombis[3].CharacterController.Enabled = false;

            zombis[4] = new Zombi(game, content, device,
                        spriteBatch, _simu, 1, posicionInicio,
                        new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect5, zombiTextura);
            zombis[4].zombiActivo = false;
            zombis[4].CharacterController.Enabled = false;

            zombis[5] = new Zombi(game, content, device,
                        spriteBatch, _simu, 1, posicionInicio,
                        new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect6, zombiTextura2);
            zombis[5].zombiActivo = false;
            zombis[5].CharacterController.Enabled = false;

            zombis[6] = new Zombi(game, content, device,
                       spriteBatch, _simu, 1, posicionInicio,
                       new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect7, zombiTextura3);
            zombis[6].zombiActivo = false;
            zombis[6].CharacterController.Enabled = false;

            zombis[7] = new Zombi(game, content, device,
                        spriteBatch, _simu, 1, posicionInicio,
                        new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect8, zombiTextura4);
            zombis[7].zombiActivo = false;
            zombis[7].CharacterController.Enabled = false;

            zombis[8] = new Zombi(game, content, device,
                        spriteBatch, _simu, 1, posicionInicio,
                        new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect9, zombiTextura);
            zombis[8].zombiActivo = false;
            zombis[8].CharacterController.Enabled = false;

            zombis[9] = new Zombi(game, content, device,
                        spriteBatch, _simu, 1, posicionInicio,
                        new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect10, zombiTextura2);
            zombis[9].zombiActivo = false;
            zombis[9].CharacterController.Enabled = false;

            zombis[10] = new Zombi(game, content, device,
                       spriteBatch, _simu, 1, posicionInicio,
                       new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect11, zombiTextura3);
            zombis[10].zombiActivo = false;
            zombis[10].CharacterController.Enabled = false;

            zombis[11] = new Zombi(game, content, device,
                        spriteBatch, _simu, 1, posicionInicio,
                        new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect12, zombiTextura4);
            zombis[11].zombiActivo = false;
            zombis[11].CharacterController.Enabled = false;

            zombis[12] = new Zombi(game, content, device,
                        spriteBatch, _simu, 1, posicionInicio,
                        new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect13, zombiTextura);
            zombis[12].zombiActivo = false;
            zombis[12].CharacterController.Enabled = false;

            zombis[13] = new Zombi(game, content, device,
                        spriteBatch, _simu, 1, posicionInicio,
                        new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect14, zombiTextura2);
            zombis[13].zombiActivo = false;
            zombis[13].CharacterController.Enabled = false;

            zombis[14] = new Zombi(game, content, device,
                        spriteBatch, _simu, 1, posicionInicio,
                        new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect15, zombiTextura3);
            zombis[14].zombiActivo = false;
            zombis[14].CharacterController.Enabled = false;

            zombis[15] = new Zombi(game, content, device,
                       spriteBatch, _simu, 1, posicionInicio,
                       new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect16, zombiTextura4);
            zombis[15].zombiActivo = false;
            zombis[15].CharacterController.Enabled = false;

            zombis[16] = new Zombi(game, content, device,
                        spriteBatch, _simu, 1, posicionInicio,
                        new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect17, zombiTextura);
            zombis[16].zombiActivo = false;
            zombis[16].CharacterController.Enabled = false;

            zombis[17] = new Zombi(game, content, device,
                        spriteBatch, _simu, 1, posicionInicio,
                        new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect18, zombiTextura2);
            zombis[17].zombiActivo = false;
            zombis[17].CharacterController.Enabled = false;

            zombis[18] = new Zombi(game, content, device,
                        spriteBatch, _simu, 1, posicionInicio,
                        new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect19, zombiTextura3);
            zombis[18].zombiActivo = false;
            zombis[18].CharacterController.Enabled = false;

            zombis[19] = new Zombi(game, content, device,
                        spriteBatch, _simu, 1, posicionInicio,
                        new Vector3(2.4f, 3.5f, 0.1f) /*escala del cuerpo*/, sceneInterface, resource, effect20, zombiTextura4);
            zombis[19].zombiActivo = false;
            zombis[19].CharacterController.Enabled = false;
            
           


        }
        /// <summary>
        /// Must run after LoadContent and before Update, dañoJugador or any kill that adds gore,
        /// because it creates _explosionZombi and stores the simulation those calls use.
        /// </summary>
        public void LoadParticulas(
            Microsoft.Xna.Framework.Game game,
            ContentManager content,
            Simulation simuGame,
            GraphicsDevice device,
            SpriteBatch spriteBatch,
            int identificacion,
            Vector3 posicionInicio,
            Vector3 escala,
            SceneInterface sceneInterface,
            BillboardResource resource
            )
        {
            // Four meat textures and four meat materials are loaded and handed as matched sets to
            // the explosion manager.
            _texturaTrozoCarne = content.Load<Texture2D>("TrozoCarne");
            _texturaTrozoCarne2 = content.Load<Texture2D>("TrozoCarne2");
            _texturaTrozoCarne3 = content.Load<Texture2D>("TrozoCarne3");
            _texturaTrozoCarne4 = content.Load<Texture2D>("TrozoCarne4");

            SynapseGaming.LightingSystem.Effects.Forward.LightingEffect modelocarne = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("TrozosCarne");
            SynapseGaming.LightingSystem.Effects.Forward.LightingEffect modelocarne2 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("TrozosCarne2");
            SynapseGaming.LightingSystem.Effects.Forward.LightingEffect modelocarne3 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("TrozosCarne3");
            SynapseGaming.LightingSystem.Effects.Forward.LightingEffect modelocarne4 = content.Load<SynapseGaming.LightingSystem.Effects.Forward.LightingEffect>("TrozosCarne4");
            
            // Unlike the zombies, the explosion manager receives the escala argument as its body
            // scale.
            _explosionZombi = new ManagerExplosionZombis(simuGame, device,
                        spriteBatch, 1, posicionInicio,
                        escala /*escala del cuerpo*/, sceneInterface, resource, modelocarne, modelocarne2, modelocarne3, modelocarne4, _texturaTrozoCarne, _texturaTrozoCarne2,
                        _texturaTrozoCarne3, _texturaTrozoCarne4);

            _explosionZombi.loadContent(game, device, content);
            // Blood content is loaded here. The Sangre object itself is created in the
            // constructor and again in clear.
            sangre.LoadContent(game, device, content);
            // Adds one explosion at a far-off point with identity orientation before any zombie
            // has died.
            _explosionZombi.AñadeExplosion(new Vector3F(10000, 10000, 10000), /*posición que pillamos*/QuaternionF.Identity);


            // This simulation is the one whose collision domain dañoJugador queries for
            // zombie-player contacts.
            _simulacion = simuGame;
        }

        // Cuando quitamos las texturas.
        public void clear()
        {
            // Each asset is disposed and then nulled. Calling clear a second time without
            // reloading throws NullReferenceException on the first Dispose.
            effect.Dispose();
            effect = null;

            effect2.Dispose();
            effect2 = null;

            effect3.Dispose();
            effect3 = null;

            effect4.Dispose();
            effect4 = null;

            effect5.Dispose();
            effect5 = null;

            effect6.Dispose();
            effect6 = null;

            effect7.Dispose();
            effect7 = null;

            effect8.Dispose();
            effect8 = null;
            effect9.Dispose();
            effect9 = null;

            effect10.Dispose();
            effect10 = null;

            effect11.Dispose();
            effect11 = null;

            effect12.Dispose();
            effect12 = null;

            effect13.Dispose();
            effect13 = null;

            effect14.Dispose();
            effect14 = null;

            effect15.Dispose();
            effect15 = null;

            effect16.Dispose();
            effect16 = null;

            effect17.Dispose();
            effect17 = null;

            effect18.Dispose();
            effect18 = null;

            effect19.Dispose();
            effect19 = null;

            effect20.Dispose();
            effect20 = null;

            zombiTextura.Dispose();
            zombiTextura = null;

            zombiTextura2.Dispose();
            zombiTextura2 = null;

            zombiTextura3.Dispose();
            zombiTextura3 = null;

            zombiTextura4.Dispose();
            zombiTextura4 = null;

            zombiTexturaInviSible.Dispose();
            zombiTexturaInviSible = null;

            zombiTexturaMonje.Dispose();
            zombiTexturaMonje = null;

            zombiTexturaRadiactivo.Dispose();
            zombiTexturaRadiactivo = null;
            
            // The zombie objects are dropped, not disposed. Every method that indexes zombis fails
            // until LoadContent builds a new array.
            zombis = null;

            // The explosion manager and Sangre are released without Dispose; only the meat
            // textures below are disposed. Sangre is replaced by an empty one, so LoadParticulas
            // can load it again.
            _explosionZombi = null;
            // Modelos de sangre.
            sangre = new Sangre();
            // The meat textures are disposed here, but the meat materials loaded in LoadParticulas
            // are local variables that this class does not keep.
            _texturaTrozoCarne.Dispose();
            _texturaTrozoCarne = null;
            _texturaTrozoCarne2.Dispose();
            _texturaTrozoCarne2 = null;
            _texturaTrozoCarne3.Dispose();
            _texturaTrozoCarne3 = null;
            _texturaTrozoCarne4.Dispose();
            _texturaTrozoCarne4 = null;
        }
        // Comprobamos si el impacto de la bala es contra algunod e los sprites de los zombis y contra que parte del cuerpo.
        // a efectos de puntuacion
        public bool ImpactoZombi(CollisionObject objeto, Weapon arma, Vector3F posicionJugador, Vector3F posicionImpacto, Vector3F localPosicionDisparo)
        {
            // Only slots below maximosZombis are checked. The hit matches a zombie by comparing
            // the physics collision object that the ray struck with each zombie body's collision
            // object, and dead zombies are skipped.
            for (int i = 0; i < maximosZombis; i++)
            {
                if (zombis[i].CharacterController.Body.CollisionObject == objeto && !zombis[i].muerto)
                {
                    // These four weapon classes get the shotgun-style splatter, and all other
                    // weapons get the plain splatter. Blood is drawn on every matching hit,
                    // whether or not the hit kills.
                    if (arma is WeaponGunB || arma is WeaponM18 || arma is WeaponMiniGun || arma is WeaponBrownig)
                    {
                        sangre.salpicaEscopeta(posicionImpacto);
                    }
                    else
                    {
                        sangre.salpica(posicionImpacto);
                    }
                    // A hit counts as a head shot when the local impact height is above 0.59, or
                    // when the zombie is in state salida with an animation frame below 11, whatever the
                    // height. A head shot removes twice the weapon damage and pays 50 points and
                    // 10 money. A body hit removes the plain damage and pays 25 points and 5
                    // money. For example, with Daño 30 a head shot takes 60 from durezaZombi and a
                    // body shot takes 30.
                    if (localPosicionDisparo.Y > 0.59f ||
                        (zombis[i].GetEstado == estadoActualRuta.salida && zombis[i].GetFrameAnimacionZombi < 11))
                    {
                        // Score and money are paid per hit, before the kill check, so a killing
                        // head shot pays 50 + 500 points and 10 + 40 money.
                        DatoGeneralesStaticos.scoreJugador += 50;
                        DatoGeneralesStaticos.dineroJugador += 10;

                        zombis[i].durezaZombi -= (arma.Daño * 2);
                        impactoCabeza = true;
                    }
                    else
                    {
                        DatoGeneralesStaticos.scoreJugador += 25;
                        DatoGeneralesStaticos.dineroJugador += 5;
                        zombis[i].durezaZombi -= arma.Daño;
                        impactoCabeza = false;
                    }

                    // A kill needs toughness at or below zero. For example, toughness 40 hit by a
                    // Daño 30 body shot leaves 10, and the next body shot reaches -20 and kills.
                    if (zombis[i].durezaZombi <= 0 && !zombis[i].muerto)
                    {
                        DatoGeneralesStaticos.scoreJugador += 500;
                        DatoGeneralesStaticos.dineroJugador += 40;
                        DatoGeneralesStaticos.zombisMuertosTotalPartida++;
                        // Collision response is turned on for the dying body, and the death
                        // position is fixed before any distance or effects use it.
                        zombis[i].CharacterController.Body.CollisionResponseEnabled = true;
                        zombis[i].posicionMuerte = zombis[i].Pose.Position;
                        // Distance runs from the player to the death position and decides whether
                        // the body bursts into gore. For example, a player at the origin and a
                        // zombie at (3, 0, 4) are 5 apart, so a weapon with Distancia 8 bursts it
                        // and one with Distancia 4 does not.
                        Vector3F distancia = posicionJugador - zombis[i].posicionMuerte;

                        
                        // Marcamos como muerto
                        zombis[i].muerto = true;
                        // Monk and invisible zombies never burst from a bullet kill, however close
                        // the player is. The check uses the pool-wide tipoZombi.
                        if (distancia.Length < arma.Distancia && tipoZombi !=typeZombiStyle.monje && tipoZombi != typeZombiStyle.invisible)
                        {
                                sangre.salpicaExplosion(zombis[i].posicionMuerte);
                                zombis[i].explosionZombi = true;
                                zombis[i].sonidoCarne = true;
                                _explosionZombi.AñadeExplosion(zombis[i].Pose.Position, /*posición que pillamos*/zombis[i].Orientacion);
                                // Radioactive zombies that burst also start their smoke. Update
                                // reads that smoke each frame to keep the global radioactivity
                                // flag on.
                                if (tipoZombi == typeZombiStyle.radiactivo)
                                {
                                    zombis[i].añadeHumoRadiactivo();

                                }
                       }
                        // true means this hit killed a zombie. A non-lethal hit leaves the loop
                        // running and ends with false, so callers cannot tell a wound from a miss
                        // by the return value alone.
                        return true;
                    }

                }
            }
            return false;
        }

        // Comprobamos si es necesario invocar a un zombi suicida
        public bool ZombiSuicida()
        {
            // At most one suicide is consumed per call. The first flagged zombie below
            // maximosZombis is cleared and marked dead, and any others wait for later calls.
            for (int i = 0; i < maximosZombis; i++)
            {
                // Recorremos zombis
                if (zombis[i].zombiSuizida)
                {
                    zombis[i].zombiSuizida = false;
                    // A suicide marks the zombie dead without score, money, blood or a kill count.
                    // Any reward is left to the caller.
                    zombis[i].muerto = true;
                    return true;
                }
            }
            return false;

        }

        // Comprobamos si el impacto de la una granada a algunod e los sprites de los zombis y contra que parte del cuerpo.
        public int compruebaDañoGranadaZombis(Vector3F posicionGranada)
        {
            // Counts the kills from this one blast, which the caller receives as the return value.
            int total = 0;

            for (int i = 0; i < maximosZombis; i++)
            {
                // Grenade damage falls into three rings by straight distance from the blast. Below
                // 6 units is the inner ring, from 6 up to 12 units is the outer ring, and from 12
                // units on there is no effect. For example, a zombie 7 units away loses 20
                // toughness.
                Vector3F distancia = posicionGranada - zombis[i].Pose.Position;
                if (distancia.Length < 6.0f)
                {
                    if (!zombis[i].muerto)
                    {
                        // In the inner ring a normal zombie dies outright whatever its toughness
                        // and always bursts into gore.
                        if (tipoZombi == typeZombiStyle.normal)
                        {
                            zombis[i].CharacterController.Body.CollisionResponseEnabled = true;
                            zombis[i].posicionMuerte = zombis[i].Pose.Position;
                            zombis[i].durezaZombi = 0;
                            zombis[i].muerto = true;
                            total++;
                            DatoGeneralesStaticos.scoreJugador += 500;
                            DatoGeneralesStaticos.dineroJugador += 60;
                            DatoGeneralesStaticos.zombisMuertosTotalPartida++;
                            sangre.salpicaExplosion(zombis[i].posicionMuerte);
                            zombis[i].explosionZombi = true;
                            _explosionZombi.AñadeExplosion(zombis[i].Pose.Position, /*posición que pillamos*/zombis[i].Orientacion);
                        }
                        else
                        {
                            // Other kinds lose 100 toughness in the inner ring. For example, a
                            // monk with 110 is left with 10 after one blast and dies on the next.
                            zombis[i].durezaZombi -= 100;
                            if (zombis[i].durezaZombi <= 0)
                            {
                                zombis[i].CharacterController.Body.CollisionResponseEnabled = true;
                                zombis[i].posicionMuerte = zombis[i].Pose.Position;
                                zombis[i].durezaZombi = 0;
                                zombis[i].muerto = true;
                                total++;
                                DatoGeneralesStaticos.scoreJugador += 500;
                                DatoGeneralesStaticos.dineroJugador += 60;
                                DatoGeneralesStaticos.zombisMuertosTotalPartida++;
                                // Among the tougher kinds only radioactive ones burst and smoke.
                                // Monk and invisible zombies killed by a grenade fall with no
                                // blood or gore.
                                if (tipoZombi == typeZombiStyle.radiactivo)
                                {
                                    sangre.salpicaExplosion(zombis[i].posicionMuerte);
                                    zombis[i].explosionZombi = true;
                                    zombis[i].añadeHumoRadiactivo();
                                    _explosionZombi.AñadeExplosion(zombis[i].Pose.Position, /*posición que pillamos*/zombis[i].Orientacion);
                                }
                            }
                        }
                    }
                }
                else if (!zombis[i].muerto && distancia.Length >= 6.0f && distancia.Length < 12.0f)
                {
                    // Outer-ring kills pay the same 500 points and 60 money, but they show no
                    // blood, gore or smoke for any kind.
                    zombis[i].durezaZombi -= 20;
                    if (zombis[i].durezaZombi <= 0)
                    {
                        total++;
                        zombis[i].CharacterController.Body.CollisionResponseEnabled = true;
                        zombis[i].posicionMuerte = zombis[i].Pose.Position;
                        zombis[i].durezaZombi = 0;
                        zombis[i].muerto = true;
                        DatoGeneralesStaticos.scoreJugador += 500;
                        DatoGeneralesStaticos.dineroJugador += 60;
                        DatoGeneralesStaticos.zombisMuertosTotalPartida++;
                    }
                }
            }
            return total ;
        }
        // Mata a todos los zombis.
        public int mataTodosLosZombis()
        {
            // Only zombies that are both active and alive are counted and killed. Each pays the
            // full grenade-kill reward, with no blood or explosion.
            int total = 0;

            for (int i = 0; i < maximosZombis; i++)
            {
                if (!zombis[i].muerto && zombis[i].zombiActivo)
                {
                    zombis[i].CharacterController.Body.CollisionResponseEnabled = true;
                    zombis[i].posicionMuerte = zombis[i].Pose.Position;
                    zombis[i].durezaZombi = 0;
                    zombis[i].muerto = true;
                    DatoGeneralesStaticos.scoreJugador += 500;
                    DatoGeneralesStaticos.dineroJugador += 60;
                    DatoGeneralesStaticos.zombisMuertosTotalPartida++;
                    total++;
                }
            }
            return total;
        }
        /// <summary>
        /// Runs the per-frame update and draw of every zombie below maximosZombis, then the gore
        /// explosions. The explosion manager must exist, so LoadParticulas must have run.
        /// </summary>
        public void Update(SceneState sceneState, GameTime gameTime, Vector3F posicionCamara, Vector3F orientacionCamara, AudioManager audio)
        {
            // Starts false each frame and becomes true if any zombie still has radioactive smoke
            // out. It is read only after the loop has covered every zombie.
            bool algunoHumoRadiactivo = false;
                       // Todos los zombis.
            for (int i = 0; i < maximosZombis; i++)
            {
                // Comprobamos que por lo menos hay uno con la radioactividad activa
                if (zombis[i].humoLanzadoRadiactivo)
                {
                    algunoHumoRadiactivo = true;
                }
               
                zombis[i].Update(sceneState, gameTime, posicionCamara, audio);
                // Drawing happens inside Update right after each zombie's own update. Elapsed
                // seconds are passed so the animation steps with frame time.
                zombis[i].Draw((float)gameTime.ElapsedGameTime.TotalSeconds, orientacionCamara);
            }

            // Explosions advance after all zombies, so ones added by kills during this frame's
            // zombie updates are stepped in the same frame.
            _explosionZombi.Update(sceneState, gameTime);

            // Si no hay ningun humo radiactivo, ponemos a false la bandera de radioactividad global
            if (!algunoHumoRadiactivo && DatoGeneralesStaticos.radioactividadActiva)
            {
                // The global flag is only switched off here, never on. It drops once no zombie
                // below maximosZombis still has smoke out.
                DatoGeneralesStaticos.radioactividadActiva = false;
            }
        }

        // Comprobamos si todos los zombis están muertos
        public bool todosMuertos()
        {
            // Todos los zombis.
            for (int i = 0; i < maximosZombis; i++)
            {
                // Tests zombiActivo, not muerto, so a dead zombie keeps the wave unfinished until
                // its active flag is cleared. With no active zombie below maximosZombis this
                // returns true.
                if (zombis[i].zombiActivo)
                {
                    return false;
                }
            }
            return true;
        }

        // Comprobamos si los zombis están encima del jugador
        public bool dañoJugador(CollisionObject jugador)
        {
            // Todos los zombis.
            for (int i = 0; i < maximosZombis; i++)
            {
                // Moves each zombie's bullet-hit flag into the shared DañoBalaMonje property and
                // clears the zombie's own flag, so each hit is reported only once.
                if (zombis[i].dañoJugadorBala)
                {
                    DañoBalaMonje = true;
                    zombis[i].dañoJugadorBala = false;
                }
                // Asks the collision domain for contacts between this zombie's body and the
                // player's collision object. A non-null contact set counts as touching.
                contacto = _simulacion.CollisionDomain.GetContacts(zombis[i].CharacterController.Body.CollisionObject, jugador);
                // The player is hurt by any one of three causes: the zombie is closer than 3.25
                // units, it is harassing the player at a window, or its body touches the player.
                if (zombis[i].DistJugador < 3.25f || zombis[i].GetMolestaJugadorVentana || contacto != null)
                {
                    zombis[i].sonidoAtacando = true;
                    // Returns at the first attacking zombie. Zombies later in the array are not
                    // checked this call, so their bullet-hit flags wait until a later call reaches
                    // them.
                    return true;
                }
            }
            return false;
        }
        // Preparamos el siguiente zombi.
        public void PreparaNuevoZombi(int id, Vector3 salida, Vector3 nodo, Vector3 entrada, float velocidad, int dureza)
        {
            // id must be from 0 to 19, or indexing throws. The zombie is enabled and marked active
            // before its route is added and before resetZombi receives its start point, speed and
            // toughness.
            zombis[id].CharacterController.Enabled = true;
            zombis[id].zombiActivo = true;
            zombis[id].añadeRuta(salida, nodo, entrada);
            zombis[id].resetZombi(salida, velocidad, dureza);
        }


        public void CambiaZombiNormal()
        {
            // Monk and radioactive flags are cleared before the new skin is set, so a zombie keeps
            // no behaviour from an earlier kind.
            resetEstadoZombi();
             
            // Slots 0 to 9 follow the four-texture cycle from LoadContent. From slot 10 the cycle
            // starts again at zombiTextura, so slots 10 to 19 get different textures here than at
            // load time.
            zombis[0].SetNewTextura = zombiTextura;
            zombis[1].SetNewTextura = zombiTextura2;
            zombis[2].SetNewTextura = zombiTextura3;
            zombis[3].SetNewTextura = zombiTextura4;
            zombis[4].SetNewTextura = zombiTextura;
            zombis[5].SetNewTextura = zombiTextura2;
            zombis[6].SetNewTextura = zombiTextura3;
            zombis[7].SetNewTextura = zombiTextura4;
            zombis[8].SetNewTextura = zombiTextura;
            zombis[9].SetNewTextura = zombiTextura2;
            zombis[10].SetNewTextura = zombiTextura;
            zombis[11].SetNewTextura = zombiTextura2;
            zombis[12].SetNewTextura = zombiTextura3;
            zombis[13].SetNewTextura = zombiTextura4;
            zombis[14].SetNewTextura = zombiTextura;
            zombis[15].SetNewTextura = zombiTextura2;
            zombis[16].SetNewTextura = zombiTextura3;
            zombis[17].SetNewTextura = zombiTextura4;
            zombis[18].SetNewTextura = zombiTextura;
            zombis[19].SetNewTextura = zombiTextura2;

            // Each kind switch puts the active pool size back to 15, whatever value it had before.
            maximosZombis = 15;
        }

        //Ponemos a falso todas las estampas de los zombis
        private void resetEstadoZombi()
        {
            // Clears both the monk and the radioactive flags on all 20 slots, including those at
            // or above maximosZombis.
            zombis[0].SetZombiMonje = false;
            zombis[1].SetZombiMonje= false;
            zombis[2].SetZombiMonje= false;
            zombis[3].SetZombiMonje= false;
            zombis[4].SetZombiMonje= false;
            zombis[5].SetZombiMonje= false;
            zombis[6].SetZombiMonje= false;
            zombis[7].SetZombiMonje= false;
            zombis[8].SetZombiMonje= false;
            zombis[9].SetZombiMonje= false;
            zombis[10].SetZombiMonje= false;
            zombis[11].SetZombiMonje= false;
            zombis[12].SetZombiMonje= false;
            zombis[13].SetZombiMonje= false;
            zombis[14].SetZombiMonje= false;
            zombis[15].SetZombiMonje= false;
            zombis[16].SetZombiMonje= false;
            zombis[17].SetZombiMonje= false;
            zombis[18].SetZombiMonje= false;
            zombis[19].SetZombiMonje= false;

            zombis[0].SetZombiRadiactivo = false;
            zombis[1].SetZombiRadiactivo = false;
            zombis[2].SetZombiRadiactivo = false;
            zombis[3].SetZombiRadiactivo = false;
            zombis[4].SetZombiRadiactivo = false;
            zombis[5].SetZombiRadiactivo = false;
            zombis[6].SetZombiRadiactivo = false;
            zombis[7].SetZombiRadiactivo = false;
            zombis[8].SetZombiRadiactivo = false;
            zombis[9].SetZombiRadiactivo = false;
            zombis[10].SetZombiRadiactivo = false;
            zombis[11].SetZombiRadiactivo = false;
            zombis[12].SetZombiRadiactivo = false;
            zombis[13].SetZombiRadiactivo = false;
            zombis[14].SetZombiRadiactivo = false;
            zombis[15].SetZombiRadiactivo = false;
            zombis[16].SetZombiRadiactivo = false;
            zombis[17].SetZombiRadiactivo = false;
            zombis[18].SetZombiRadiactivo = false;
            zombis[19].SetZombiRadiactivo = false;
        }
        public void CambiaZombiInvisible()
        {
            // The invisible kind needs no flag of its own. After the reset only the skin changes,
            // and tipoZombi must also be set to invisible for the bullet and grenade rules to
            // treat it that way.
            resetEstadoZombi();
            zombis[0].SetNewTextura = zombiTexturaInviSible;
            zombis[1].SetNewTextura = zombiTexturaInviSible;
            zombis[2].SetNewTextura = zombiTexturaInviSible;
            zombis[3].SetNewTextura = zombiTexturaInviSible;
            zombis[4].SetNewTextura = zombiTexturaInviSible;
            zombis[5].SetNewTextura = zombiTexturaInviSible;
            zombis[6].SetNewTextura = zombiTexturaInviSible;
            zombis[7].SetNewTextura = zombiTexturaInviSible;
            zombis[8].SetNewTextura = zombiTexturaInviSible;
            zombis[9].SetNewTextura = zombiTexturaInviSible;
            zombis[10].SetNewTextura = zombiTexturaInviSible;
            zombis[11].SetNewTextura = zombiTexturaInviSible;
            zombis[12].SetNewTextura = zombiTexturaInviSible;
            zombis[13].SetNewTextura = zombiTexturaInviSible;
            zombis[14].SetNewTextura = zombiTexturaInviSible;
            zombis[15].SetNewTextura = zombiTexturaInviSible;
            zombis[16].SetNewTextura = zombiTexturaInviSible;
            zombis[17].SetNewTextura = zombiTexturaInviSible;
            zombis[18].SetNewTextura = zombiTexturaInviSible;
            zombis[19].SetNewTextura = zombiTexturaInviSible;
            

            maximosZombis = 15;
        }
        public void CambiaZombiRadiactivo()
        {
            resetEstadoZombi();
            // The radioactive flag is set on every slot before the skin, so all 20 zombies carry
            // it whether or not they are active.
            zombis[0].SetZombiRadiactivo = true;
            zombis[1].SetZombiRadiactivo = true;
            zombis[2].SetZombiRadiactivo = true;
            zombis[3].SetZombiRadiactivo = true;
            zombis[4].SetZombiRadiactivo = true;
            zombis[5].SetZombiRadiactivo = true;
            zombis[6].SetZombiRadiactivo = true;
            zombis[7].SetZombiRadiactivo = true;
            zombis[8].SetZombiRadiactivo = true;
            zombis[9].SetZombiRadiactivo = true;
            zombis[10].SetZombiRadiactivo = true;
            zombis[11].SetZombiRadiactivo = true;
            zombis[12].SetZombiRadiactivo = true;
            zombis[13].SetZombiRadiactivo = true;
            zombis[14].SetZombiRadiactivo = true;
            zombis[15].SetZombiRadiactivo = true;
            zombis[16].SetZombiRadiactivo = true;
            zombis[17].SetZombiRadiactivo = true;
            zombis[18].SetZombiRadiactivo = true;
            zombis[19].SetZombiRadiactivo = true;
            zombis[0].SetNewTextura = zombiTexturaRadiactivo;
            zombis[1].SetNewTextura = zombiTexturaRadiactivo;
            zombis[2].SetNewTextura = zombiTexturaRadiactivo;
            zombis[3].SetNewTextura = zombiTexturaRadiactivo;
            zombis[4].SetNewTextura = zombiTexturaRadiactivo;
            zombis[5].SetNewTextura = zombiTexturaRadiactivo;
            zombis[6].SetNewTextura = zombiTexturaRadiactivo;
            zombis[7].SetNewTextura = zombiTexturaRadiactivo;
            zombis[8].SetNewTextura = zombiTexturaRadiactivo;
            zombis[9].SetNewTextura = zombiTexturaRadiactivo;
            zombis[10].SetNewTextura = zombiTexturaRadiactivo;
            zombis[11].SetNewTextura = zombiTexturaRadiactivo;
            zombis[12].SetNewTextura = zombiTexturaRadiactivo;
            zombis[13].SetNewTextura = zombiTexturaRadiactivo;
            zombis[14].SetNewTextura = zombiTexturaRadiactivo;
            zombis[15].SetNewTextura = zombiTexturaRadiactivo;
            zombis[16].SetNewTextura = zombiTexturaRadiactivo;
            zombis[17].SetNewTextura = zombiTexturaRadiactivo;
            zombis[18].SetNewTextura = zombiTexturaRadiactivo;
            zombis[19].SetNewTextura = zombiTexturaRadiactivo;


            maximosZombis = 15;
        }
        // Cambia Texturas de los zombis a Monje
        public void CambiaZombiMonje()
        {
            resetEstadoZombi();
            // The monk flag is set on every slot before the monk skin is applied.
            zombis[0].SetZombiMonje = true;
            zombis[1].SetZombiMonje = true;
            zombis[2].SetZombiMonje = true;
            zombis[3].SetZombiMonje = true;
            zombis[4].SetZombiMonje = true;
            zombis[5].SetZombiMonje = true;
            zombis[6].SetZombiMonje = true;
            zombis[7].SetZombiMonje = true;
            zombis[8].SetZombiMonje = true;
            zombis[9].SetZombiMonje = true;
            zombis[10].SetZombiMonje = true;
            zombis[11].SetZombiMonje = true;
            zombis[12].SetZombiMonje = true;
            zombis[13].SetZombiMonje = true;
            zombis[14].SetZombiMonje = true;
            zombis[15].SetZombiMonje = true;
            zombis[16].SetZombiMonje = true;
            zombis[17].SetZombiMonje = true;
            zombis[18].SetZombiMonje = true;
            zombis[19].SetZombiMonje = true;
            zombis[0].SetNewTextura = zombiTexturaMonje;
            zombis[1].SetNewTextura = zombiTexturaMonje;
            zombis[2].SetNewTextura = zombiTexturaMonje;
            zombis[3].SetNewTextura = zombiTexturaMonje;
            zombis[4].SetNewTextura = zombiTexturaMonje;
            zombis[5].SetNewTextura = zombiTexturaMonje;
            zombis[6].SetNewTextura = zombiTexturaMonje;
            zombis[7].SetNewTextura = zombiTexturaMonje;
            zombis[8].SetNewTextura = zombiTexturaMonje;
            zombis[9].SetNewTextura = zombiTexturaMonje;
            zombis[10].SetNewTextura = zombiTexturaMonje;
            zombis[11].SetNewTextura = zombiTexturaMonje;
            zombis[12].SetNewTextura = zombiTexturaMonje;
            zombis[13].SetNewTextura = zombiTexturaMonje;
            zombis[14].SetNewTextura = zombiTexturaMonje;
            zombis[15].SetNewTextura = zombiTexturaMonje;
            zombis[16].SetNewTextura = zombiTexturaMonje;
            zombis[17].SetNewTextura = zombiTexturaMonje;
            zombis[18].SetNewTextura = zombiTexturaMonje;
            zombis[19].SetNewTextura = zombiTexturaMonje;
            

            maximosZombis = 15;
        }

        /// <summary>
        /// Reads one slot's active flag directly, so a must be from 0 to 19 or indexing throws.
        /// This works even for slots at or above maximosZombis.
        /// </summary>
        public bool activoZombi(int a)
        {
            return zombis[a].zombiActivo;
        }
    }
}
