/*
 * Runs one match on one map. LoadContent builds a physics world of static boxes and adds the
 * player, every weapon's sprites, the zombie manager, three grenades and the map's effects. On
 * each Update the camera follows the player, and then one-shot flags are consumed and cleared: the
 * player's hit, weapon change and grenade throw, and the bomb. After that zombies, damage and
 * waves are processed, and the simulation, particles and audio are stepped. Other classes read the
 * statics for audio, frame time and matrices. Draw renders the bodies and impacts, then the
 * weapon, HUD and gas-mask fade.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using DigitalRune.Geometry;
using DigitalRune.Geometry.Shapes;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Particles;
using DigitalRune.Physics;
using DigitalRune.Physics.ForceEffects;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects.Forward;
using NetworkStateManagement;

namespace _meldaLor
{
    /// <summary>
    /// Gameplay screen, and the statics for audio and frame time that the rest of the game reads.
    /// </summary>
    public class ZSurvivalsGame : GameScreen
    {
        /// <summary>
        /// Static, so the XACT engine and banks outlive this screen and are shared with the weapons
        /// and menus that receive soundBank.
        /// </summary>
        public static AudioEngine engine;
        public static WaveBank waveBank;
        public static SoundBank soundBank;

        /// <summary>
        /// Seconds of the last Update, stored before the player and weapons update; WeaponMiniGun
        /// times its frames with it.
        /// </summary>
        public static float movimientoPorSegundo;
        /// <summary>
        /// Set by creaNivel for the chosen map, 1.8 above the floor.
        /// </summary>
        public static Vector3 posicionInicioJugador;
        public static Random rnd = new Random();
        /// <summary>
        /// Copies of the camera matrices, refreshed each Update; they stay identity until the first
        /// one.
        /// </summary>
        public static Matrix Vista = Matrix.Identity;
        public static Matrix Projecion = Matrix.Identity;

        // Top of the floor of every map. Zombi.cs and Granada.cs hard-code heights that fit it:
        // the zombies re-arm their jump below -13.5 (the window sills), stand below -14.48491,
        // fall out of the world below -18.88; a grenade that falls below -15.8 explodes.
        const float suelo = -14.6f;

        ContentManager content;
        internal Simulation simulation;
        internal ParticleSystemManager particulas;
        SceneInterface sceneInterface;
        SceneState sceneState;
        BillboardResource billboardResource;
        Camera camara;
        RigidBodyRenderer rigidBodyRenderer;

        internal Player player;
        internal ManagerZombis manager;
        internal Granada[] granadas;
        AudioManager audio;
        ExplosionBomba explosionBomba;
        FundidoMascara fundido;
        lluvia lluviaMapa;
        ChorroAgua chorroAgua;
        fuegoBidones fuego;
        Tierra tierra;

        /// <summary>
        /// Four routes, one for each wall's window, filled by creaCasa; actualizaOleadas picks
        /// among them in turn.
        /// </summary>
        internal Ruta[] rutas;
        /// <summary>
        /// The last shop screen opened; the reference stays after the shop closes, which is why
        /// tiendaAbierta checks that the screen is still listed.
        /// </summary>
        internal GameScreen tienda;
        Pose poseCamara;

        /// <summary>
        /// Zombies still to come out in the current wave; siguienteZombi is both the slot index
        /// passed to the manager and the route selector.
        /// </summary>
        internal int zombisPorSalir;
        int siguienteZombi;
        internal float tiempoSalida;
        /// <summary>
        /// 3 s before the first wave starts; after each wave the wait is 5 s.
        /// </summary>
        internal float tiempoOleada = 3f;
        /// <summary>
        /// Starts at 0, so the first frame spent in the cloud without a mask costs a point at once.
        /// </summary>
        float tiempoRadiacion;

        /// <summary>
        /// Loads the XACT engine and banks. Banks that already exist are kept, so a second call
        /// (after a game) does not cut the cues that are playing.
        /// </summary>
        public static void LoadSonidoJuego()
        {
            if (engine == null)
                engine = new AudioEngine("Content/Audio/ZSurvivals.xgs");
            if (waveBank == null)
                waveBank = new WaveBank(engine, "Content/Audio/WaveBank.xwb");
            if (soundBank == null)
                soundBank = new SoundBank(engine, "Content/Audio/SoundBank.xsb");
        }

        public ZSurvivalsGame()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            Game game = ScreenManager.Game;
            GraphicsDevice device = ScreenManager.GraphicsDevice;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Gravity and Damping act on every dynamic body added to this simulation.
            simulation = new Simulation();
            simulation.ForceEffects.Add(new Gravity());
            simulation.ForceEffects.Add(new Damping());

            // Every particle class takes the service from Game.Services in its LoadContent.
            particulas = new ParticleSystemManager();
            game.Services.AddService(typeof(IParticleSystemService), particulas);

            sceneInterface = new SceneInterface();
            sceneState = new SceneState();
            billboardResource = new BillboardResource(device);

            camara = new Camera();
            // A 60-degree vertical field of view, near plane 0.1 and far plane 1000.
            camara.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(60), device.Viewport.AspectRatio, 0.1f, 1000f);

            // Needs the simulation, since it adds the map's static boxes; it also fills rutas,
            // which actualizaOleadas reads.
            creaNivel(DatoGeneralesStaticos.numeroMapa);

            player = new Player();
            player.Initialize(simulation);
            // RigidBodyRenderer draws the bodies without UserData; the camera is inside this one.
            player.CharacterController.Body.UserData = "Jugador";
            player.loadContent(game, device, content);

            // Each Load fills its weapon's static sprites; creaArma calls Inicializa, which reads
            // those sprites, so these calls come first.
            WeaponColt.Load(content, soundBank);
            WeaponGarand.Load(content);
            WeaponSten.Load(content);
            WeaponThompson.Load(content);
            WeaponM18.Load(content);
            WeaponBrownig.Load(content);
            WeaponGunB.Load(content);
            WeaponMiniGun.Load(content);
            WeaponLaser.Load(content);
            player.armaJugador = creaArma();

            // The waiting zombies and meat pieces are kept far outside the house.
            Vector3 posicionEspera = new Vector3(0, suelo + 1, 100);
            manager = new ManagerZombis();
            manager.LoadContent(game, content, device, spriteBatch, simulation, 1, posicionEspera, new Vector3(2.4f, 3.5f, 0.1f), sceneInterface, billboardResource);
            manager.LoadParticulas(game, content, simulation, device, spriteBatch, 1, posicionEspera, new Vector3(0.5f, 0.5f, 0.5f), sceneInterface, billboardResource);

            // One grenade for each the player can carry, so a throw never waits for one in flight.
            granadas = new Granada[3];
            for (int i = 0; i < granadas.Length; i++)
            {
                granadas[i] = new Granada(device, spriteBatch, simulation, 200 + i, posicionEspera, new Vector3(0.35f, 0.35f, 0.35f), sceneInterface, billboardResource,
                                          content.Load<LightingEffect>("MaterialGranada"), content.Load<Texture2D>("Granada"));
                granadas[i].loadContent(game, device, content);
            }

            audio = new AudioManager(game);
            audio.Initialize();

            explosionBomba = new ExplosionBomba();
            explosionBomba.LoadContent(game, device, content);

            fundido = new FundidoMascara();
            fundido.load(content);

            tierra = new Tierra();
            tierra.LoadContent(game, device, content);
            // Runs after content exists; it adds barrel boxes to the same simulation as the level.
            creaEfectosMapa(game, device);

            rigidBodyRenderer = new RigidBodyRenderer(simulation, camara, device);
            rigidBodyRenderer.LoadContent();
        }

        public override void UnloadContent()
        {
            manager.clear();
            // The particle service is removed so that the next gameplay screen can add it again,
            // because the service container refuses a second provider of the same type.
            particulas.ParticleSystems.Clear();
            ScreenManager.Game.Services.RemoveService(typeof(IParticleSystemService));
            sceneInterface.Unload();
            billboardResource.Dispose();
            // Stops the rumble so the pad does not keep shaking after the match. The static audio
            // banks are not released here.
            GamePad.SetVibration(DatoGeneralesStaticos.mandoJugador, 0f, 0f);
            content.Unload();
        }

        #region Nivel

        /// <summary>
        /// Each map is a house of four walls with a window in each, on a wide floor. Zombies come
        /// out of the ground outside (salida), walk to the front of a window (nodo), jump through it
        /// to a point inside (entrada) and then go for the player.
        /// </summary>
        void creaNivel(int mapa)
        {
            // The floor is 240 × 240 and 1 thick, centered at suelo - 0.5, so its top lies exactly
            // at suelo.
            AñadeCaja(new Vector3F(0, suelo - 0.5f, 0), new Vector3F(240, 1, 240), "Suelo");

            // Map 1 and map 2 have their own layouts; any other number gets the third.
            if (mapa == 1)
            {
                // Map 1's house spans 24 along X and 31 along Z.
                creaCasa(-12, 12, -21, 10);
                posicionInicioJugador = new Vector3(0, suelo + 1.8f, 0);
                creaCruz(new Vector3F(5, suelo, -18.3f));
                creaEscalera(new Vector3F(10, 0, 8), 1);
            }
            else if (mapa == 2)
            {
                creaCasa(-34, 0, -24, 8);
                posicionInicioJugador = new Vector3(-17, suelo + 1.8f, -8);
                // The pedestal is 1.7 tall and centered at suelo + 0.85, so the cross stands on
                // its top at suelo + 1.7.
                AñadeCaja(new Vector3F(-30.48f, suelo + 0.85f, -20.53f), new Vector3F(1, 1.7f, 1), "Pedestal");
                creaCruz(new Vector3F(-30.48f, suelo + 1.7f, -20.53f));
                creaEscalera(new Vector3F(-32, 0, 6), -1);
            }
            else
            {
                creaCasa(-12, 12, -12, 20);
                posicionInicioJugador = new Vector3(0, suelo + 1.8f, -4);
                creaCruz(new Vector3F(-0.5f, suelo, 14));
                creaEscalera(new Vector3F(-10, 0, -10), -1);
            }
        }

        void AñadeCaja(Vector3F centro, Vector3F tamaño, string nombre)
        {
            simulation.RigidBodies.Add(new RigidBody(new BoxShape(tamaño.X, tamaño.Y, tamaño.Z))
            {
                MotionType = MotionType.Static,
                Pose = new Pose(centro),
                Name = nombre,
            });
        }

        /// <summary>
        /// Walls 6 high and 0.4 thick around [x0,x1] x [z0,z1]. Each wall has a window 3 wide in its
        /// middle, with the sill 1 above the floor and 3.5 of opening, and gives one zombie route.
        /// </summary>
        void creaCasa(float x0, float x1, float z0, float z1)
        {
            // For map 1, creaCasa(-12, 12, -21, 10) gives xm 0 and zm -5.5; wall 0 is centered at
            // (0, 0, -21), runs 24 along X and faces -Z.
            float xm = (x0 + x1) / 2, zm = (z0 + z1) / 2;
            rutas = new Ruta[4];
            rutas[0] = creaMuro(new Vector3F(xm, 0, z0), Vector3F.UnitX, x1 - x0, -Vector3F.UnitZ);
            rutas[1] = creaMuro(new Vector3F(x1, 0, zm), Vector3F.UnitZ, z1 - z0, Vector3F.UnitX);
            rutas[2] = creaMuro(new Vector3F(xm, 0, z1), Vector3F.UnitX, x1 - x0, Vector3F.UnitZ);
            rutas[3] = creaMuro(new Vector3F(x0, 0, zm), Vector3F.UnitZ, z1 - z0, -Vector3F.UnitX);
        }

        Ruta creaMuro(Vector3F centro, Vector3F eje, float largo, Vector3F fuera)
        {
            // Works for an axis of UnitX or UnitZ: UnitX gives (0, 0, 0.4), so the 0.4 thickness
            // goes across the wall on Z; UnitZ gives (0.4, 0, 0).
            Vector3F grosor = new Vector3F(0.4f, 0, 0.4f) - eje * 0.4f;
            // Length of each solid section beside the 3-wide window: for a wall 24 long, (24 - 3)
            // / 2 = 10.5, centered 1.5 + 5.25 = 6.75 from the middle so it reaches the corner at
            // 12.
            float lado = (largo - 3) / 2;
            AñadeCaja(centro + eje * (1.5f + lado / 2) + new Vector3F(0, suelo + 3, 0), eje * lado + grosor + new Vector3F(0, 6, 0), "Pared");
            AñadeCaja(centro - eje * (1.5f + lado / 2) + new Vector3F(0, suelo + 3, 0), eje * lado + grosor + new Vector3F(0, 6, 0), "Pared");
            // The sill fills suelo to suelo + 1 and the lintel fills suelo + 4.5 to suelo + 6,
            // leaving the 3.5 opening between them.
            AñadeCaja(centro + new Vector3F(0, suelo + 0.5f, 0), eje * 3 + grosor + new Vector3F(0, 1, 0), "Ventana");
            AñadeCaja(centro + new Vector3F(0, suelo + 5.25f, 0), eje * 3 + grosor + new Vector3F(0, 1.5f, 0), "Pared");

            Vector3F ventana = centro + new Vector3F(0, suelo, 0);
            Ruta ruta = new Ruta();
            // All three points are at floor height. For map 1's wall 0 the window is at (0, -14.6,
            // -21), so salida is (0, -14.6, -35), nodo (0, -14.6, -24.5) and entrada (0, -14.6,
            // -19.5).
            ruta.salida = (Vector3)(ventana + fuera * 14);
            ruta.nodo = (Vector3)(ventana + fuera * 3.5f);
            ruta.entrada = (Vector3)(ventana - fuera * 1.5f);
            return ruta;
        }

        /// <summary>
        /// The cross the player shoots to unlock the map's special weapon, standing on base.
        /// </summary>
        void creaCruz(Vector3F base_)
        {
            // The post runs from base up to base + 2.4, and the bar 1.2 wide crosses it 1.7 up.
            AñadeCaja(base_ + new Vector3F(0, 1.2f, 0), new Vector3F(0.3f, 2.4f, 0.3f), "Cruz");
            AñadeCaja(base_ + new Vector3F(0, 1.7f, 0), new Vector3F(1.2f, 0.3f, 0.3f), "Cruz");
        }

        /// <summary>
        /// A platform 3.6 above the floor in a corner of the house, and the ladder up to it.
        /// </summary>
        void creaEscalera(Vector3F esquina, float lado)
        {
            // esquina.Y is not used; the platform is 0.4 thick and centered at suelo + 3.4, so its
            // top is at suelo + 3.6.
            AñadeCaja(new Vector3F(esquina.X, suelo + 3.4f, esquina.Z), new Vector3F(4, 0.4f, 4), "Plataforma");
            // The ladder is 3.6 tall from the floor. Its center lies 2.1 from the platform's
            // center, so its 0.2 thickness touches the platform's edge at 2. A lado of 1 puts it
            // on the -X side, -1 on the +X side.
            AñadeCaja(new Vector3F(esquina.X - lado * 2.1f, suelo + 1.8f, esquina.Z), new Vector3F(0.2f, 3.6f, 1.2f), "Ladder");
        }

        void creaEfectosMapa(Game game, GraphicsDevice device)
        {
            // Map 1 gets rain; every other map gets two burning barrels, and map 2 also gets the
            // water jet.
            if (DatoGeneralesStaticos.numeroMapa == 1)
            {
                lluviaMapa = new lluvia();
                lluviaMapa.LoadContent(game, device, content);
            }
            else
            {
                fuego = new fuegoBidones();
                fuego.LoadContent(game, device, content);
                Vector3F[] bidones = DatoGeneralesStaticos.numeroMapa == 2 ?
                    new Vector3F[] { new Vector3F(-25, 0, 2), new Vector3F(-8, 0, -18) } :
                    new Vector3F[] { new Vector3F(8, 0, -8), new Vector3F(-8, 0, 8) };
                foreach (Vector3F bidon in bidones)
                {
                    // A barrel box 1.2 tall standing on the floor, with its fire placed at its
                    // top, suelo + 1.2.
                    AñadeCaja(bidon + new Vector3F(0, suelo + 0.6f, 0), new Vector3F(0.8f, 1.2f, 0.8f), "Bidon");
                    fuego.AñadeFuego(bidon + new Vector3F(0, suelo + 1.2f, 0));
                }
            }
            if (DatoGeneralesStaticos.numeroMapa == 2)
            {
                chorroAgua = new ChorroAgua();
                chorroAgua.LoadContent(game, device, content);
            }
        }

        #endregion

        /// <summary>
        /// The weapon in the hand that is now selected, with its stored ammunition.
        /// </summary>
        Weapon creaArma()
        {
            // The selected hand decides both the type and the ammunition field, so both read the
            // same slot.
            tiposArmasGenerales tipo = DatoGeneralesStaticos.llevaArmaPrincipal ? DatoGeneralesStaticos.ArmaPrincipal : DatoGeneralesStaticos.ArmaSecundaria;
            Weapon arma;
            switch (tipo)
            {
                case tiposArmasGenerales.Colt: { WeaponColt w = new WeaponColt(); w.Inicializa(); arma = w; break; }
                case tiposArmasGenerales.Garand: { WeaponGarand w = new WeaponGarand(); w.Inicializa(); arma = w; break; }
                case tiposArmasGenerales.Sten: { WeaponSten w = new WeaponSten(); w.Inicializa(); arma = w; break; }
                case tiposArmasGenerales.Thompson: { WeaponThompson w = new WeaponThompson(); w.Inicializa(); arma = w; break; }
                case tiposArmasGenerales.M18: { WeaponM18 w = new WeaponM18(); w.Inicializa(); arma = w; break; }
                case tiposArmasGenerales.Brownig: { WeaponBrownig w = new WeaponBrownig(); w.Inicializa(); arma = w; break; }
                case tiposArmasGenerales.GunB: { WeaponGunB w = new WeaponGunB(); w.Inicializa(); arma = w; break; }
                case tiposArmasGenerales.Minigun: { WeaponMiniGun w = new WeaponMiniGun(); w.Inicializa(); arma = w; break; }
                case tiposArmasGenerales.Laser: { WeaponLaser w = new WeaponLaser(); w.Inicializa(); arma = w; break; }
                // Any type not listed yields no weapon; Update and Draw check for null before
                // using it.
                default: return null;
            }
            arma.Balas = DatoGeneralesStaticos.llevaArmaPrincipal ? DatoGeneralesStaticos.municionArmaPrincipal : DatoGeneralesStaticos.municionArmaSecundaria;
            return arma;
        }

        bool tiendaAbierta
        {
            // A closed shop leaves tienda set, but it drops out of GetScreens, so the property
            // then reads false.
            get { return tienda != null && Array.IndexOf(ScreenManager.GetScreens(), tienda) >= 0; }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passing false for coveredByOtherScreen keeps this screen from transitioning off
            // while the shop or pause screen lies over it.
            base.Update(gameTime, otherScreenHasFocus, false);

            // The shops are pop-ups over a live game; the pause menu stops it. Under the final score
            // only the player and the camera go on, until the dead player's capsule has shrunk.
            bool muerto = DatoGeneralesStaticos.gameOver;
            // Stops while paused with no shop and the player alive. Once dead, it also stops when
            // the capsule height reaches 0.3 or less, which freezes the final camera.
            if (!(IsActive || tiendaAbierta || muerto) || (muerto && player.CharacterController.Height <= 0.3f))
                return;

            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Stored before the player and weapons update, so they read this frame's time.
            movimientoPorSegundo = dt;

            // The eye is 0.2 below the top of the capsule (1.8 above the feet), so it sinks as a dead
            // player's capsule shrinks, and bobs while walking.
            float balanceo = Math.Abs((float)Math.Sin(player.valanceoCabeza * 0.1f)) * player.anguloAndar * 2;
            poseCamara = new Pose(player.Pose.Position + new Vector3F(0, player.CharacterController.Height - 0.2f + balanceo, 0), player.Pose.Orientation);
            camara.Pose = poseCamara;
            Vista = camara.View;
            Projecion = camara.Projection;

            if (tiendaAbierta)
                Player.ActivoMenuCompra = true;
            player.Update(gameTime, poseCamara, soundBank);
            // After death only the camera and player keep updating; zombies, waves and physics
            // stop.
            if (muerto)
                return;

            if (player.GetObjectColisionDisparo != null)
            {
                // The hit is passed on once and then cleared, so the same shot cannot damage
                // twice.
                manager.ImpactoZombi(player.GetObjectColisionDisparo, player.armaJugador, poseCamara.Position, player.GetPosicionColision, player.GetLocalPosicionColisionDisparo);
                player.GetObjectColisionDisparo = null;
            }

            if (player.GetCambiaArma || DatoGeneralesStaticos.actualizaArmasJugador)
            {
                DatoGeneralesStaticos.actualizaArmasJugador = false;
                // A new weapon object is built, so its ammunition is loaded again from the stored
                // fields. A hand change also starts it at y 920, below its resting height, and
                // shows it.
                player.armaJugador = creaArma();
                if (player.GetCambiaArma)
                {
                    if (player.armaJugador != null)
                        player.armaJugador.SetPositionY = 920;
                    player.SetMuestraArma = true;
                }
            }

            if (player.GetGranada)
            {
                // The first grenade not in flight is thrown. When all three are active the throw
                // is dropped, but the flags are still cleared.
                Granada libre = Array.Find(granadas, g => !g.GetActiva);
                if (libre != null)
                    libre.LanzaGranada(poseCamara.ToWorldDirection(Vector3F.Forward), player.Pose.Position, player.GetFuerzaGranada, soundBank);
                player.GetGranada = false;
                player.GetFuerzaGranada = 0;
            }

            if (DatoGeneralesStaticos.generaExplosionBomba)
            {
                // The one-shot trigger becomes the ongoing activaExplosionBomba, which keeps the
                // explosion updating; the blast is centered on the player and kills every zombie.
                DatoGeneralesStaticos.generaExplosionBomba = false;
                DatoGeneralesStaticos.activaExplosionBomba = true;
                explosionBomba.creaExplosionBomba(player.Pose.Position);
                manager.mataTodosLosZombis();
            }
            if (DatoGeneralesStaticos.activaExplosionBomba)
                explosionBomba.update(gameTime);

            // Zombies and grenades update inside one frame-rendering block that uses the matrices
            // just computed.
            sceneState.BeginFrameRendering(Vista, Projecion, gameTime);
            manager.Update(sceneState, gameTime, poseCamara.Position, poseCamara.Orientation.GetColumn(0), audio);
            foreach (Granada granada in granadas)
                granada.Update(sceneState, gameTime);
            sceneState.EndFrameRendering();

            foreach (Granada granada in granadas)
            {
                if (granada.ExplosionGranada)
                {
                    // The explosion flag is cleared after its damage and sound are applied once.
                    granada.ExplosionGranada = false;
                    manager.compruebaDañoGranadaZombis(granada.GetPosition);
                    audio.Play3DSound("granadaSonido", false, granada);
                }
            }

            manager.ZombiSuicida();
            dañoJugador(dt);
            actualizaOleadas(dt);

            if (player.GetMuerte)
            {
                // gameOver sends every later Update down the early returns above, so the final
                // score screen is added only once.
                DatoGeneralesStaticos.gameOver = true;
                GamePad.SetVibration(DatoGeneralesStaticos.mandoJugador, 0f, 0f);
                ScreenManager.AddScreen(new ScoreFinalMenuScreen(soundBank), DatoGeneralesStaticos.mandoJugador);
            }

            // The rain system is moved to the camera each frame.
            if (lluviaMapa != null)
                lluviaMapa.Update(gameTime, poseCamara);
            // The simulation steps after this frame's game logic, so bodies move with the forces
            // set above.
            simulation.Update(gameTime.ElapsedGameTime);
            particulas.Update(gameTime.ElapsedGameTime);
            rigidBodyRenderer.Update(gameTime);

            audio.Listener.Position = poseCamara.Position.ToXna() * 300;
            audio.Listener.Forward = poseCamara.ToWorldDirection(Vector3F.Forward).ToXna();
            audio.Listener.Up = Vector3.Up;
            audio.Update(gameTime);
        }

        /// <summary>
        /// Zombie blows at most once a second, monk bullets, and the radioactive cloud without the
        /// gas mask, one point every two seconds.
        /// </summary>
        void dañoJugador(float dt)
        {
            // The cooldown runs down every frame, even without contact. A hit at time 0 sets it to
            // 1, so steady contact costs one point a second.
            player.tiempoGolpe -= dt;
            if (manager.dañoJugador(player.CharacterController.Body.CollisionObject) && player.tiempoGolpe <= 0)
            {
                player.tiempoGolpe = 1f;
                player.salud--;
                GamePad.SetVibration(DatoGeneralesStaticos.mandoJugador, 0.5f, 0.5f);
            }
            if (manager.DañoBalaMonje)
            {
                // The monk bullet flag is consumed here, so each report costs 2 points once.
                manager.DañoBalaMonje = false;
                player.salud -= 2;
            }
            if (DatoGeneralesStaticos.radioactividadActiva && !DatoGeneralesStaticos.mascaraPuesta)
            {
                // The timer is not reset while a mask is on, so it resumes with what was left.
                tiempoRadiacion -= dt;
                if (tiempoRadiacion <= 0)
                {
                    tiempoRadiacion = 2f;
                    player.salud--;
                }
            }
        }

        /// <summary>
        /// A wave starts a few seconds after the last one is dead. Its zombies come out one by one,
        /// each from the next window; odd waves are normal zombies and even waves take turns with
        /// the invisible, monk and radioactive ones.
        /// </summary>
        void actualizaOleadas(float dt)
        {
            if (zombisPorSalir > 0)
            {
                tiempoSalida -= dt;
                if (tiempoSalida <= 0)
                {
                    // nuevaOleada sets tiempoSalida to 0, so a wave's first zombie comes out at
                    // once and the rest follow every 1.5 s.
                    tiempoSalida = 1.5f;
                    int oleada = DatoGeneralesStaticos.numeroOleadaFinal;
                    // Wave 3 is normal and gets 3 + 2 = 5; wave 2 is invisible and gets (2 + 2) ×
                    // 2 = 8.
                    int dureza = manager.TipoZombi == typeZombiStyle.normal ? oleada + 2 : (oleada + 2) * 2;
                    // siguienteZombi modulo 4 moves each new zombie to the next window.
                    Ruta ruta = rutas[siguienteZombi % rutas.Length];
                    // The cross of the path to the node with Up is horizontal and parallel to the
                    // wall. For map 1's wall 0, (0, 0, 10.5) × Up gives (-10.5, 0, 0), normalized
                    // to (-1, 0, 0), so the exit point shifts up to 4 either way along X.
                    Vector3 lado = Vector3.Cross(ruta.nodo - ruta.salida, Vector3.Up);
                    lado.Normalize();
                    Vector3 salida = ruta.salida + lado * (float)(rnd.NextDouble() * 8 - 4);
                    // The speed factor grows by 0.2 each wave, so wave 3 gives 1.6.
                    manager.PreparaNuevoZombi(siguienteZombi, salida, ruta.nodo, ruta.entrada, 1 + 0.2f * oleada, dureza);
                    tierra.Añade((Vector3F)salida);
                    siguienteZombi++;
                    zombisPorSalir--;
                }
            }
            else if (manager.todosMuertos())
            {
                tiempoOleada -= dt;
                if (tiempoOleada <= 0)
                {
                    tiempoOleada = 5f;
                    nuevaOleada();
                }
            }
        }

        internal void nuevaOleada()
        {
            // The counter goes up before the type is chosen. Waves 1, 3 and 5 are normal, 2
            // invisible, 4 monk and 6 radioactive, since 6 % 6 is 0; wave 8 is invisible again.
            int oleada = ++DatoGeneralesStaticos.numeroOleadaFinal;
            if (oleada % 2 == 1)
            {
                manager.TipoZombi = typeZombiStyle.normal;
                manager.CambiaZombiNormal();
            }
            else if (oleada % 6 == 2)
            {
                manager.TipoZombi = typeZombiStyle.invisible;
                manager.CambiaZombiInvisible();
            }
            else if (oleada % 6 == 4)
            {
                manager.TipoZombi = typeZombiStyle.monje;
                manager.CambiaZombiMonje();
            }
            else
            {
                manager.TipoZombi = typeZombiStyle.radiactivo;
                manager.CambiaZombiRadiactivo();
            }
            // Wave 1 brings min(4, maximosZombis) zombies, and each later wave two more, up to the
            // manager's limit.
            zombisPorSalir = Math.Min(2 + oleada * 2, manager.maximosZombis);
            siguienteZombi = 0;
            tiempoSalida = 0;
        }

        /// <summary>
        /// Start pauses; X opens the shop and Back the special shop.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // No input while the game is over or health is 0 or less.
            if (DatoGeneralesStaticos.gameOver || player.salud <= 0)
                return;

            // Only one button acts per call, with Start checked first; each press of X or Back
            // opens a new shop screen and replaces tienda.
            if (Input.IsPressed(Buttons.Start))
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }
            else if (Input.IsPressed(Buttons.X))
            {
                tienda = new MenuCompraArmas();
                ScreenManager.AddScreen(tienda, ControllingPlayer);
            }
            else if (Input.IsPressed(Buttons.Back))
            {
                tienda = new MenuCompraArmasExpecial();
                ScreenManager.AddScreen(tienda, ControllingPlayer);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            GraphicsDevice device = ScreenManager.GraphicsDevice;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // The previous frame's SpriteBatch leaves its own blend and depth states on the
            // device, so the 3D pass sets opaque blending and depth testing again.
            device.BlendState = BlendState.Opaque;
            device.DepthStencilState = DepthStencilState.Default;
            rigidBodyRenderer.Draw(gameTime);
            player.drawImpactos(gameTime, device, Vista, Projecion);

            spriteBatch.Begin();
            if (player.armaJugador != null)
                player.armaJugador.draw(spriteBatch);
            dibujaMarcador(spriteBatch);
            if (DatoGeneralesStaticos.ponerseMascara)
            {
                fundido.drawFundido(spriteBatch, gameTime);
                // The mask state flips once, when the fade reports its midpoint change;
                // ponerseMascara is cleared when the fade is no longer active.
                if (fundido.CambioEstado)
                {
                    fundido.CambioEstado = false;
                    DatoGeneralesStaticos.mascaraPuesta = !DatoGeneralesStaticos.mascaraPuesta;
                }
                if (!fundido.Active)
                    DatoGeneralesStaticos.ponerseMascara = false;
            }
            spriteBatch.End();

            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(1f - TransitionAlpha);
        }

        void dibujaMarcador(SpriteBatch spriteBatch)
        {
            SpriteFont verde = ScreenManager.FontVerde;
            SpriteFont rojo = ScreenManager.FontRojo;

            // Health is red at 3 or less; at 4 it turns green.
            spriteBatch.DrawString(DatoGeneralesStaticos.informacionSaludJugador > 3 ? verde : rojo, "Health " + DatoGeneralesStaticos.informacionSaludJugador, new Vector2(60, 40), Color.White);
            spriteBatch.DrawString(verde, "Money " + DatoGeneralesStaticos.dineroJugador, new Vector2(60, 80), Color.White);
            spriteBatch.DrawString(verde, "Score " + DatoGeneralesStaticos.scoreJugador, new Vector2(60, 120), Color.White);
            spriteBatch.DrawString(verde, "Wave " + DatoGeneralesStaticos.numeroOleadaFinal, new Vector2(1040, 40), Color.White);
            spriteBatch.DrawString(verde, "Grenades " + DatoGeneralesStaticos.numeroGranadas, new Vector2(1040, 80), Color.White);
            if (DatoGeneralesStaticos.bombaEspecial > 0)
                spriteBatch.DrawString(verde, "Bomb", new Vector2(1040, 120), Color.White);
            if (DatoGeneralesStaticos.mascaraPuesta)
                spriteBatch.DrawString(verde, "Gas mask", new Vector2(1040, 160), Color.White);
            // Ammunition is shown in red once it reaches 0.
            if (player.armaJugador != null)
                spriteBatch.DrawString(player.armaJugador.Balas > 0 ? verde : rojo, "Ammo " + player.armaJugador.Balas, new Vector2(1040, 640), Color.White);
        }
    }
}
