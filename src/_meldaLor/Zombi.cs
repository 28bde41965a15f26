/*
 * Drives one reusable zombie enemy. A DigitalRune DynamicCharacterController gives it a physics
 * body, an AnimacionBillboard draws it, and it acts as an XNA IAudioEmitter for its 3D grunts.
 * After añadeRuta and resetZombi, Update runs every frame and steers it through the route states
 * salida, nodo, entrada and jugador, while Draw renders it. The switch from salida to nodo happens
 * in Draw once the emergence animation ends, so both calls are needed each frame. Monk zombies
 * puff smoke around their jump and fire a reusable BalaZombi while chasing, and radioactive ones
 * can release a smoke cloud; Draw finishes death and explosion, read from public fields, by
 * deactivating the zombie until the next resetZombi.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Effects;

using DigitalRune.Mathematics.Algebra;
using DigitalRune.Mathematics.Statistics;

using DigitalRune.Geometry;
using DigitalRune.Geometry.Collisions;
using DigitalRune.Geometry.Shapes;

using DigitalRune.Physics;
using DigitalRune.Physics.ForceEffects;
using DigitalRune.Physics.Constraints;
using DigitalRune.Physics.Specialized;

namespace _meldaLor
{
    public class Zombi : IAudioEmitter
    {
        private const float AngularVelocityMagnitude = 0.2f;
        /// <summary>
        /// Forward speed used from the start of a window jump until the entrance is reached; the
        /// upward push comes from salto instead.
        /// </summary>
        private const float JumpVelocity = 4.0f;
        private const float DynamicJumpTime = 1.0f / 6.0f;
        
        private float velocidadInicioZombi = 3.0f;
        /// <summary>
        /// Walking and chasing speed; resetZombi redraws it at random on every reset, so the
        /// starting 3 only holds until the first reset.
        /// </summary>
        private float velocidadActualZombi = 3.0f;
        private float LinearVelocityMagnitude = 2.0f;
        private float velocidadZombi = 0.002f;
        public int durezaZombi = 1;
        /// <summary>
        /// Heading refresh interval while chasing, minus one frame. resetZombi replaces it with
        /// Random.Next(2, current value), so it can only shrink across resets and ends at 2.
        /// </summary>
        private int maximosPaso = 5;
        /// <summary>
        /// Each zombie owns a single bullet that is reused for every shot; balaActiva tells whether
        /// it is in flight.
        /// </summary>
        private BalaZombi bala;
        private bool balaActiva;
        /// <summary>
        /// Raised when the bullet reports hitting the player; nothing in this class clears it
        /// again.
        /// </summary>
        public bool dañoJugadorBala;
        
        /// <summary>
        /// Sound position in scaled units (physics position times 300), written on every live frame
        /// by Update.
        /// </summary>
        private Vector3 position3DSound = Vector3.Zero;
        public int GetId
        {
            get { return id; }
        }
    
        public Vector3 Position
        {
            get { return position3DSound; }
            set { position3DSound = value; }
        }

        /// <summary>
        /// Jump arming: true lets the entrance phase start a jump, false while one is under way.
        /// </summary>
        private bool saltar = true;

        private Vector3F guardaPosicionJugador = Vector3F.Zero;

        public Vector3F posicionMuerte;
        public bool muerto;

        public bool explosionZombi;
        public bool zombiActivo;


        Simulation _simulation;
        float _timeSinceLastJump;
        float _yaw;
        float _pitch;

        /// <summary>
        /// Yaw-only rotation built from the heading; it also gives Pose its orientation and sets
        /// the aim of new bullets.
        /// </summary>
        QuaternionF orientation;
        AnimacionBillboard animacion;
        /// <summary>
        /// Index into the 32 animations registered in the constructor.
        /// </summary>
        int animacionActual;

        int id;

        /// <summary>
        /// Holds the exit, node and entrance points and the current route state; añadeRuta fills it
        /// and starts it at salida.
        /// </summary>
        Ruta rutaZombi;
        public float distanciaTest;
        public float yAntesDeSaltar;

        /// <summary>
        /// Monk zombies shoot while chasing, puff smoke when a jump starts and when the entrance is
        /// reached, and change collision group during the jump.
        /// </summary>
        bool zombiMonje;
        bool zombiRadiactivo;

        humoZombis _humoZombis;

        /// <summary>
        /// One-shot latches so each grunt plays once per phase; resetZombi clears all of them, and
        /// reaching the entrance clears this one and sonidoSaltando.
        /// </summary>
        bool sonidoSaliendo;
        bool sonidoSaltando;
        /// <summary>
        /// Set from outside to request an attack grunt; Update consumes it only after the 2-second
        /// cooldown has run out.
        /// </summary>
        public bool sonidoAtacando;

        bool sonidoMuerte;

        /// <summary>
        /// True while the radioactive cloud is out. It is cleared when updateHumo returns true or
        /// by resetHumo, and until then no second cloud can start.
        /// </summary>
        public bool humoLanzadoRadiactivo;


        public bool SetZombiMonje
        {
            set { zombiMonje = value; }
        }

        public bool SetZombiRadiactivo
        {
            set { zombiRadiactivo = value; }
        }

        public Texture2D SetNewTextura
        {
            set { animacion.SetNewTextura = value; }
        }

        /// <summary>
        /// True when the zombie began its window jump within 4.1 units of the player; cleared on
        /// entering the chase or on death.
        /// </summary>
        bool molestaJugadorVentana;

        /// <summary>
        /// Scaled position from the end of the previous Update, used to turn movement into
        /// Velocity.
        /// </summary>
        Vector3 antiguaPosicion = Vector3.Zero;

        /// <summary>
        /// Shot direction fixed by EfectuaDisparo and handed to the bullet on every frame of its
        /// flight.
        /// </summary>
        Vector3F moveDireccionBala = Vector3F.Zero;





        #region IAudioEmitter Members
        private Vector3 forward;
        public Vector3 Forward
        {
            get { return forward; }
            set { forward = value; }
        }

        /// <summary>
        /// Holds the scaled displacement since the last Update, not a per-second rate, so its size
        /// depends on frame time.
        /// </summary>
        private Vector3 velocity;
        public Vector3 Velocity
        {
            get { return velocity; }
            protected set { velocity = value; }
        }

        private Vector3 up;
        public Vector3 Up
        {
            get { return up; }
            set { up = value; }
        }


        public DynamicCharacterController CharacterController { get; private set; }

        /// <summary>
        /// Position is read live from the character controller, but orientation only changes on
        /// heading refresh frames.
        /// </summary>
        public Pose Pose
        {
            get
            {
                Vector3F position = CharacterController.Position;
                return new Pose(position, orientation);
            }
        }

        public QuaternionF Orientacion
        {
            get
            {
                return orientation;
            }
        }

        /// <summary>
        /// Set when a living zombie falls below Y -18.88; resetZombi does not clear it.
        /// </summary>
        public bool zombiSuizida;

        public Zombi(Game game, ContentManager content, GraphicsDevice device, SpriteBatch spriteBatch, Simulation _simu, int identificacion, Vector3 posicionInicio, Vector3 escala, SceneInterface sceneInterface, BillboardResource resource, Effect effect, Texture2D textura)
        {
            // The smoke helper is created first because the bullet mesh is handed to it at the end
            // of the constructor.
            _humoZombis = new humoZombis();
            _humoZombis.LoadContent(game, device, content);


            // 50 stands for "far from the player"; DistJugador reads this, and Update lowers it
            // only while chasing.
            distancia = 50;

            durezaZombi = 1;
            rutaZombi = new Ruta();

            id = identificacion;
            animacionActual = 0;
            animacion = new AnimacionBillboard(id, sceneInterface, device, resource, effect, textura, spriteBatch, posicionInicio, escala);
            // The billboard stays hidden until resetZombi shows it.
            animacion.Visible = false;

            // Indices follow registration order: 0–7 walk, 8–15 jump, 16–23 die and 24–31 explode,
            // eight view directions each. Death and explosion use the same start frame in every
            // direction.
            animacion.AñadeAnimacion(4, 8, TypeAnimacion.PinPon, 0.2f); // 0 = andar frontal
            animacion.AñadeAnimacion(4, 36, TypeAnimacion.PinPon, 0.2f); // 1 = andar trasera
            animacion.AñadeAnimacion(4, 32, TypeAnimacion.PinPon, 0.2f); // 2 = andar derecha
            animacion.AñadeAnimacion(4, 28, TypeAnimacion.PinPon, 0.2f); // 3 = andar izquierda
            animacion.AñadeAnimacion(4, 24, TypeAnimacion.PinPon, 0.2f); // 4 = andar frontal derecha
            animacion.AñadeAnimacion(4, 20, TypeAnimacion.PinPon, 0.2f); // 5 = andar frontal izquierda
            animacion.AñadeAnimacion(4, 16, TypeAnimacion.PinPon, 0.2f); // 6 = andar trasera izquierda
            animacion.AñadeAnimacion(4, 12, TypeAnimacion.PinPon, 0.2f); // 7 = andar derecha derecha

            animacion.AñadeAnimacion(7, 40, TypeAnimacion.stop, 0.1f); // 8 =  zombie salta frontal
            animacion.AñadeAnimacion(7, 68, TypeAnimacion.stop, 0.1f); // 9 =  zombie salta trasera
            animacion.AñadeAnimacion(7, 61, TypeAnimacion.stop, 0.1f); // 10 =  zombie salta derecha
            animacion.AñadeAnimacion(7, 68, TypeAnimacion.stop, 0.1f); // 11 =  zombie salta izquierda
            animacion.AñadeAnimacion(7, 40, TypeAnimacion.stop, 0.1f); // 12 =  zombie salta frontal derecha
            animacion.AñadeAnimacion(7, 47, TypeAnimacion.stop, 0.1f); // 13 =  zombie salta frontal izquierda
            animacion.AñadeAnimacion(7, 54, TypeAnimacion.stop, 0.1f); // 14 =  zombie salta trasera izquierda
            animacion.AñadeAnimacion(7, 47, TypeAnimacion.stop, 0.1f); // 15 =  zombie salta derecha derecha

            animacion.AñadeAnimacion(6, 94, TypeAnimacion.stop, 0.2f); // 16 = muerre frontal
            animacion.AñadeAnimacion(6, 94, TypeAnimacion.stop, 0.2f); // 17 = muerre trasera
            animacion.AñadeAnimacion(6, 94, TypeAnimacion.stop, 0.2f); // 18 = muerre derecha
            animacion.AñadeAnimacion(6, 94, TypeAnimacion.stop, 0.2f); // 19 = muerre izquierda
            animacion.AñadeAnimacion(6, 94, TypeAnimacion.stop, 0.2f); // 20 = muerre frontal derecha
            animacion.AñadeAnimacion(6, 94, TypeAnimacion.stop, 0.2f); // 21 = muerre frontal izquierda
            animacion.AñadeAnimacion(6, 94, TypeAnimacion.stop, 0.2f); // 22 = muerre trasera izquierda
            animacion.AñadeAnimacion(6, 94, TypeAnimacion.stop, 0.2f); // 23 = muerre derecha derecha

            animacion.AñadeAnimacion(19, 75, TypeAnimacion.stop, 0.2f); // 24 = explota frontal
            animacion.AñadeAnimacion(19, 75, TypeAnimacion.stop, 0.2f); // 25 = explota trasera
            animacion.AñadeAnimacion(19, 75, TypeAnimacion.stop, 0.2f); // 26 = explota derecha
            animacion.AñadeAnimacion(19, 75, TypeAnimacion.stop, 0.2f); // 27 = explota izquierda
            animacion.AñadeAnimacion(19, 75, TypeAnimacion.stop, 0.2f); // 28 = explota frontal derecha
            animacion.AñadeAnimacion(19, 75, TypeAnimacion.stop, 0.2f); // 29 = explota frontal izquierda
            animacion.AñadeAnimacion(19, 75, TypeAnimacion.stop, 0.2f); // 30 = explota trasera izquierda
            animacion.AñadeAnimacion(19, 75, TypeAnimacion.stop, 0.2f); // 31 = epplota derecha derecha

            _simulation = _simu;

            // The controller joins the shared simulation. Its small starting height of 0.8 is
            // grown in Update during emergence.
            CharacterController = new DynamicCharacterController(_simulation);
            CharacterController.Position = new Vector3F(posicionInicio.X, posicionInicio.Y, posicionInicio.Z);
            CharacterController.Body.Name = "Zombi";
            CharacterController.Body.UserData = "Zombi";

            CharacterController.Body.CcdEnabled = false;

            CharacterController.Gravity = 30.0f;
            CharacterController.Height = 0.8f;

            // Group 8 is the normal walking group. The filter lines below stop group 8 colliding
            // with groups 5 and 4, and group 4 with group 2. Monks switch to group 2 while
            // jumping, and dead zombies move there too.
            CharacterController.CollisionGroup = 8;

            ((ICollisionFilter)_simulation.CollisionDomain.CollisionDetection.CollisionFilter).Set(8, 5, false);
            ((ICollisionFilter)_simulation.CollisionDomain.CollisionDetection.CollisionFilter).Set(8, 4, false);
            ((ICollisionFilter)_simulation.CollisionDomain.CollisionDetection.CollisionFilter).Set(4, 2, false);

            // The bullet is created at the spawn point and is only launched by EfectuaDisparo.
            bala = new BalaZombi(id, _simulation, new Vector3F(posicionInicio.X, posicionInicio.Y, posicionInicio.Z));
            _humoZombis.IniciaMeshBala(bala.GetMesh);

        }

        /// <summary>
        /// Sets the three route points and restarts the route at salida, the emergence phase.
        /// </summary>
        public void añadeRuta(Vector3 posicionSalida, Vector3 posicionNodo, Vector3 posicionEntrada)
        {
            rutaZombi.entrada = posicionEntrada;
            rutaZombi.nodo = posicionNodo;
            rutaZombi.salida = posicionSalida;
            rutaZombi.estado = estadoActualRuta.salida;
        }

        public int GetFrameAnimacionZombi
        {
            get
            {
                return animacion.GetFrameActualAnimacion;
            }
        }

        /// <summary>
        /// Distance from the zombie to the player, measured in the entrance phase; it decides
        /// molestaJugadorVentana.
        /// </summary>
        float dpv;

        /// <summary>
        /// Attack grunt cooldown in seconds. It keeps counting down below zero while no attack is
        /// requested, so the next request plays at once.
        /// </summary>
        float tiempoSiguienteSonido = 0;

        /// <summary>
        /// Order matters in the state blocks. Entrada is checked before nodo and jugador, so a
        /// switch from node to entrance takes effect next frame, while a switch from entrance to
        /// chase runs the chase block in the same frame. The distancia left at the end is the
        /// distance to the player only in the chase state and 50 otherwise.
        /// </summary>
        public void Update(ISceneState sceneState, GameTime gameTime, Vector3F posicionJugador, AudioManager audioManager3D)
        {

            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // updateHumo returning true ends the radioactive cloud and lets añadeHumoRadiactivo
            // launch another.
            if (humoLanzadoRadiactivo && _humoZombis.updateHumo())
            {
                humoLanzadoRadiactivo = false;
            }

            if (zombiActivo)
            {
                if (muerto == false)
                {
                    // Audio works at a larger scale: the physics position times 300, with Velocity
                    // as the change since antiguaPosicion.
                    Vector3 p = Pose.Position.ToXna() * 300;
                    Velocity = p - antiguaPosicion;
                    Position = p;

                    // A standing zombie has no direction to normalize, so Forward falls back to
                    // the default.
                    if (Velocity == Vector3.Zero)
                    {
                        Forward = Vector3.Forward;
                    }
                    else
                    {
                        Forward = Vector3.Normalize(Velocity);
                    }
                    
                    Up = Vector3.Up;

                    // Attack grunts are at least 2 seconds apart; a request made during the
                    // cooldown stays pending until the timer runs out.
                    if (sonidoAtacando && tiempoSiguienteSonido <= 0.0f)
                    {
                        sonidoAtacando = false;
                        audioManager3D.Play3DSound("grunido" + DigitalRune.Mathematics.Statistics.RandomHelper.NextInteger(DigitalRune.Mathematics.Statistics.RandomHelper.Random, 1, 13), false, this);
                        tiempoSiguienteSonido = 2.0f;
                    }
                    else
                    {
                        tiempoSiguienteSonido -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }

                    // One grunt when emerging; sonidoSaliendo stays set until the entrance is
                    // reached or resetZombi runs.
                    if (rutaZombi.estado == estadoActualRuta.salida)
                    {
                        if (!sonidoSaliendo)
                        {
                            sonidoSaliendo = true;
                            audioManager3D.Play3DSound("grunido" + DigitalRune.Mathematics.Statistics.RandomHelper.NextInteger(DigitalRune.Mathematics.Statistics.RandomHelper.Random, 1, 13), false, this);
                        }
                    } 

                    if (rutaZombi.estado != estadoActualRuta.salida)
                    {
                        if (muerto == true)
                        {
                            animacionActual = 2;
                        }
                        // Entrance phase: aim at the entrance and, within 3 units, jump through it
                        // once with salto as the upward push and JumpVelocity as forward speed.
                        if (rutaZombi.estado == estadoActualRuta.entrada)
                        {
                        
                            paso = 0;
                            Vector3F posicion = new Vector3F(rutaZombi.entrada.X, rutaZombi.entrada.Y, rutaZombi.entrada.Z);
                            direccionObjetivo = posicion - Pose.Position;
                            distancia = direccionObjetivo.Length;
                        
                            guardaPosicionJugador = posicionJugador;

                            Vector3F distanciaParseVentana = posicionJugador - Pose.Position;
                            dpv = distanciaParseVentana.Length;

                            // On the frame after a jump starts, the upward push is cleared and
                            // saltorealizado marks the zombie as airborne, which the landing check
                            // below needs.
                            if (!saltar)
                            {
                                salto = 0;
                                saltorealizado = true;
                            }
                            // Example: at 2.5 units from the entrance with a jump armed, salto
                            // becomes 10.2 for this frame and forward speed becomes 4; a player 3
                            // units away (dpv 3) sets molestaJugadorVentana.
                            if (distancia < 3.0f && saltar)
                            {
                                if (dpv > 4.1f)
                                {
                                    molestaJugadorVentana = false;
                                }
                                else
                                {
                                    molestaJugadorVentana = true;
                                }

                                velocidadZombi = 0.004f;
                                yAntesDeSaltar = Pose.Position.Y;
                                LinearVelocityMagnitude = JumpVelocity;
                                animacionActual = 1;
                                salto = 10.2f;
                                saltar = false;

                                if (!sonidoSaltando)
                                {
                                    sonidoSaltando = true;
                                    audioManager3D.Play3DSound("grunido" + DigitalRune.Mathematics.Statistics.RandomHelper.NextInteger(DigitalRune.Mathematics.Statistics.RandomHelper.Random, 1, 13), false, this);
                                }
                                // Monks puff smoke 1 unit above themselves and move to group 2 for
                                // the jump, so the group-8 filter pairs no longer apply to them.
                                if (zombiMonje)
                                {
                                    _humoZombis.Añade(new Vector3F(Pose.Position.X, Pose.Position.Y + 1.0f, Pose.Position.Z));
                                    CharacterController.CollisionGroup = 2;
                                }
                            }
                            // Within 1 unit the entrance is passed. The chase begins, walking
                            // speed returns, the jump grunt latches reset, and monks puff smoke
                            // again and return to group 8.
                            if (distancia <= 1.0f)
                            {
                                saltorealizado = false;
                                rutaZombi.estado = estadoActualRuta.jugador;
                                animacionActual = 0;
                                velocidadZombi = 0.002f;
                                LinearVelocityMagnitude = velocidadActualZombi;
                                sonidoSaltando = false;
                                sonidoSaliendo = false;
                                if (zombiMonje)
                                {
                                    _humoZombis.Añade(new Vector3F(Pose.Position.X, Pose.Position.Y + 1.0f, Pose.Position.Z));
                                    CharacterController.CollisionGroup = 8;
                                }
                            }
                            else if (distancia > 1.0f && Pose.Position.Y < -13.5f && CharacterController.HasGroundContact == true && saltorealizado == true)
                            {
                                animacionActual = 0;
                                saltorealizado = false;
                                saltar = true;
                                if (zombiMonje)
                                {
                                    CharacterController.CollisionGroup = 2;
                                }
                            }
                        }
                    
                        // Node phase: walk to the node and switch to entrada within 0.5 units;
                        // distanciaTest exposes the remaining distance.
                        if (rutaZombi.estado == estadoActualRuta.nodo)
                        {
                            paso = 0;
                        
                            LinearVelocityMagnitude = velocidadActualZombi;

                            Vector3F posicion = new Vector3F(rutaZombi.nodo.X, rutaZombi.nodo.Y, rutaZombi.nodo.Z);
                            direccionObjetivo = posicion - Pose.Position;
                            distanciaTest = direccionObjetivo.Length;

                            if (direccionObjetivo.Length <= 0.5f)
                            {
                                rutaZombi.estado = estadoActualRuta.entrada;
                            }
                        }


                        // Chase phase: the heading and distancia both target the player directly.
                        if (rutaZombi.estado == estadoActualRuta.jugador)
                        {
                            LinearVelocityMagnitude = velocidadActualZombi;
                            molestaJugadorVentana = false;
                            direccionObjetivo = posicionJugador - Pose.Position;
                            distancia = direccionObjetivo.Length;

                            if (zombiMonje)
                            {
                                if (!balaActiva)
                                {
                                    // With no bullet in flight, a monk fires on a random draw of
                                    // about one in five hundred per frame; with one in flight it
                                    // only advances it.
                                    if (RandomHelper.NextInteger(RandomHelper.Random, 1, 500) == 50)
                                    {
                                        EfectuaDisparo();
                                    }
                                }
                                else
                                {
                                    UpdateBala(gameTime, audioManager3D);
                                }
                            }
                        }
                        else
                        {
                            // Outside the chase, distancia is set back to 50 even after the
                            // entrance block measured it. So DistJugador and the stop check below
                            // only see real distances while chasing.
                            distancia = 50.0f;
                        }
                    }
                    else
                    {
                    
                        // Emergence: the zombie stands still and, past frame 10 of its animation,
                        // its capsule grows 0.2655 per frame up to 3.1. From the 0.8 set in
                        // resetZombi this takes 9 frames.
                        distancia = 50;
                        LinearVelocityMagnitude = 0;

                        if (animacion.GetFrameActualAnimacion > 10)
                        {
                            CharacterController.Height += 0.2655f;
                        
                            if (CharacterController.Height > 3.1f)
                            {
                                CharacterController.Height = 3.1f;
                            }
                        }
                    }

                    // After emergence the height is fixed: 2.2 above Y -14.48491 when not chasing,
                    // and 3.1 otherwise.
                    if (rutaZombi.estado != estadoActualRuta.salida)
                    {
                        if (Pose.Position.Y > -14.48491f && rutaZombi.estado != estadoActualRuta.jugador)
                        {
                            CharacterController.Height = 2.2f;
                        }
                        else
                        {
                            CharacterController.Height = 3.1f;
                        }
                    }

                    // The heading toward direccionObjetivo is recomputed only when paso is 0. The node and
                    // entrance states force paso to 0 every frame. While chasing, the heading is
                    // refreshed once every maximosPaso + 1 frames. For example, with maximosPaso 5
                    // it turns every 6th frame.
                    if (paso == 0)
                    {
                        var yaw = (float)Math.Atan2(direccionObjetivo.X, direccionObjetivo.Z);
                            orientation = QuaternionF.CreateRotationY(yaw);
                    }
                    paso++;

                    if (paso > maximosPaso)
                    {
                        paso = 0;
                    }
                    // The move direction is local +Z rotated by the heading. This matches the yaw
                    // from Atan2(direccionObjetivo.X, direccionObjetivo.Z).
                    Vector3F move = Vector3F.Zero;
                    move.Z += 1.0f;
                    move = orientation.Rotate(move);
                    move.TryNormalize();

                    // Within 3 units of the player the zombie stops moving horizontally, but it
                    // keeps turning and salto is still passed to Move.
                    if (distancia < 3.0f)
                    {
                        LinearVelocityMagnitude = 0;
                    }

                    var velocity = move * LinearVelocityMagnitude;

                    // salto holds the jump push; the entrance phase clears it on the frame after a
                    // jump starts.
                    CharacterController.Move(velocity, salto, dt);

                    // Renormalizing keeps rounding drift from building up in the stored rotation.
                    orientation.TryNormalize();

                    // The billboard follows the unscaled physics position.
                    animacion.Update(sceneState, gameTime, Pose.Position.ToXna());
                
                }
                else
                {
                    // Death path, run every frame while muerto is set: the zombie drops from group
                    // 8 to group 2 and loses any monk bullet in flight.
                    molestaJugadorVentana = false;
                    if (CharacterController.CollisionGroup == 8)
                    {
                        CharacterController.CollisionGroup = 2;
                    }
                    if (zombiMonje && balaActiva)
                    {
                        resetBala();
                    }

                distancia = 50;
                // A pending jump push is cancelled with one zero move so it is not applied again.
                if (salto > 0)
                {
                    salto = 0;
                    CharacterController.Move(Vector3F.Zero, salto, dt);
                }

                // When sonidoCarne is set, the flesh sound plays instead on this frame.
                // sonidoTrozos clears the flag, so the death cry follows on the next frame.
                if (!sonidoMuerte && sonidoCarne == false)
                {
                    sonidoMuerte = true;
                    audioManager3D.Play3DSound("muerte" + DigitalRune.Mathematics.Statistics.RandomHelper.NextInteger(DigitalRune.Mathematics.Statistics.RandomHelper.Random, 1, 6), false, this);
                }
                    
                    animacionActual = 2;
                    animacion.ResetAnimacion(animacionActual);
                    animacion.Update(sceneState, gameTime, Pose.Position.ToXna());

                    if (sonidoCarne)
                    {
                        sonidoTrozos(audioManager3D);
                    }
                
                }
                
            }
            else
            {
                // An inactive zombie's billboard still follows the body's position.
                animacion.Update(sceneState, gameTime, Pose.Position.ToXna());
            }


            // Falling below Y -18.88 while alive only raises zombiSuizida; nothing in Update acts
            // on it.
            if (Pose.Position.Y < -18.88f)
            {
                if (!muerto)
                {
                    zombiSuizida = true;
                }
            }

            // Stored after all movement so the next frame's Velocity covers exactly one step.
            antiguaPosicion = Pose.Position.ToXna() * 300;

        }

        /// <summary>
        /// Releases the radioactive cloud at the current position. Only radioactive zombies do
        /// this, and only when no cloud is already out.
        /// </summary>
        public void añadeHumoRadiactivo()
        {
            if (zombiRadiactivo)
            {
                if (!humoLanzadoRadiactivo)
                {
                    humoLanzadoRadiactivo = true;
                    _humoZombis.AñadeHumoRadiactivo(Pose.Position);
                }
            }
        }

        /// <summary>
        /// Disables the bullet and removes its trail effect; used on a hit, on death and by outside
        /// callers.
        /// </summary>
        public void resetBala()
        {
            bala.Enable = false;
            balaActiva = false;
            _humoZombis.QuitaEfectoBala();
        }

        /// <summary>
        /// Called on each chase frame while a bullet is active. A collision ends the shot: a hit on
        /// the player is passed on once through dañoJugadorBala, then the bullet resets. Otherwise
        /// the bullet moves along the direction fixed when it was fired, and the effect follows its
        /// pose.
        /// </summary>
        public void UpdateBala(GameTime gametime, AudioManager audioManager3D)
        {
            

            if (bala.Colision)
            {
                if (bala.GetDañoJugador)
                {
                    bala.GetDañoJugador = false;
                    dañoJugadorBala = true;
                }
                resetBala();
                return;
            }

            bala.Update(moveDireccionBala, gametime, audioManager3D);
            _humoZombis.ActualizaEfectoBala(bala.GetPose);
        }

        public void calculaDireccionBala()
        {

        }

        public bool GetMolestaJugadorVentana
        {
            get { return molestaJugadorVentana; }
        }



        /// <summary>
        /// Set from outside to request the flesh sound on the next death frame; sonidoTrozos clears
        /// it.
        /// </summary>
        public bool sonidoCarne;



        /// <summary>
        /// Plays the flesh sound once and clears the request.
        /// </summary>
        public void sonidoTrozos(AudioManager audioManager3D)
        {
            int numero = RandomHelper.NextInteger(RandomHelper.Random, 0 , 2);
            sonidoCarne = false;
                audioManager3D.Play3DSound("carne", false, this);
        }

        /// <summary>
        /// Offset from the zombie to its current target (node, entrance or player), recomputed each
        /// frame in those states.
        /// </summary>
        private Vector3F direccionObjetivo;
        int paso;

        /// <summary>
        /// True while a window jump is in the air; set on the frame after takeoff and cleared on
        /// landing or on reaching the entrance.
        /// </summary>
        bool saltorealizado;
        float distancia;
        /// <summary>
        /// Upward push passed to Move: 10.2 on the takeoff frame, cleared by the entrance phase, by
        /// the death path and by resetZombi.
        /// </summary>
        float salto;

        /// <summary>
        /// direccionObjetivo holds the offset to the player from the last chase frame. The shot direction is that
        /// offset lowered by 3 on Y. The bullet starts 2 units above the zombie and uses its
        /// current heading.
        /// </summary>
        public void EfectuaDisparo()
        {
            moveDireccionBala = new Vector3F(direccionObjetivo.X, direccionObjetivo.Y - 3.0f, direccionObjetivo.Z);
            bala.inicializa(new Vector3F(Pose.Position.X, Pose.Position.Y + 2.0f, Pose.Position.Z), orientation);
            balaActiva = true;
            _humoZombis.AñadeEfectoBala(bala.GetPose);
        }

        /// <summary>
        /// Removes a radioactive cloud that is still out, so a reused zombie starts without one.
        /// </summary>
        public void resetHumo()
        {
            if (humoLanzadoRadiactivo)
            {
                humoLanzadoRadiactivo = false;
                _humoZombis.quitaHumo();
            }
        }

        /// <summary>
        /// Reactivates the zombie 0.1 above a new spawn point, with every sound latch cleared, the
        /// capsule back to 0.8 for emergence, and a random speed. The route state is not touched,
        /// so restarting at salida needs añadeRuta.
        /// </summary>
        public void resetZombi(Vector3 nuevaPosicion, float nuevaVelocidad, int nuevaDureza)
        {
            sonidoCarne = false;
            sonidoSaliendo = false;
            sonidoSaltando = false;
            sonidoAtacando = false;
            sonidoMuerte = false;

            CharacterController.Position = new Vector3F(nuevaPosicion.X, nuevaPosicion.Y + 0.1f, nuevaPosicion.Z);
            animacionActual = 3;
            muerto = false;
            zombiActivo = true;
            CharacterController.Enabled = true;
            CharacterController.Body.CollisionResponseEnabled = true;
            CharacterController.CollisionGroup = 8;
            animacion.Visible = true;
            saltar = true;
            salto = 0;

            // The lower bound of the speed range depends on the ceiling: below 4 it is 1, from 4
            // to 6 it is 2, and 6 or more gives 4. Example: nuevaVelocidad 4 gives a ceiling of
            // 4.8 and a speed between 2 and 4.8.
            float maximaVelocidadZombi = 0.8f + nuevaVelocidad;

            if (maximaVelocidadZombi < 4.0f)
            {
                velocidadActualZombi = RandomHelper.NextFloat(RandomHelper.Random, 1.0f, maximaVelocidadZombi);
            }
            else if (maximaVelocidadZombi >= 4.0f && maximaVelocidadZombi < 6.0f)
            {
                velocidadActualZombi = RandomHelper.NextFloat(RandomHelper.Random, 2.0f, maximaVelocidadZombi);
            }
            else if (maximaVelocidadZombi >= 6.0f)
            {
                velocidadActualZombi = RandomHelper.NextFloat(RandomHelper.Random, 4.0f, maximaVelocidadZombi);
            }
            else
            {
                velocidadActualZombi = RandomHelper.NextFloat(RandomHelper.Random, 3.0f, maximaVelocidadZombi);
            }

            // System.Random.Next excludes the upper bound: from 5 this gives 2 to 4, and once the
            // value reaches 2, Next(2, 2) keeps returning 2.
            maximosPaso = RandomHelper.Random.Next(2, maximosPaso);

            durezaZombi = nuevaDureza;

            distancia = 50.0f;

            explosionZombi = false;

            // Small capsule for the emergence phase; Update grows it.
            CharacterController.Height = 0.8f;
        }

        /// <summary>
        /// 50 unless chasing; see the end of the state blocks in Update.
        /// </summary>
        public float DistJugador
        {
            get { return distancia; }
        }

        public estadoActualRuta GetEstado
        {
            get { return rutaZombi.estado; }
        }

        /// <summary>
        /// Renders the zombie and finishes lifecycle steps. A dying zombie plays its death
        /// animation to the end, then deactivates with its body disabled; an exploding one
        /// disappears at once; a living one is shown. Draw also moves the route from salida to nodo
        /// when the emergence animation ends.
        /// </summary>
        public void Draw(float time, Vector3F orientacionJugador)
        {
            if (zombiActivo)
            {



                if (muerto == true)
                {
                    if (!explosionZombi)
                    {
                        if (animacion.GetFinalAnimacion == false)
                        {
                            animacion.nextFrameRender(time, animacionActual, orientacionJugador, Pose.Orientation.GetColumn(0));
                        }
                        else
                        {
                            // Billboard visibility is left unchanged here, unlike on the explosion
                            // path.
                            CharacterController.Enabled = false;
                            zombiActivo = false;
                        }
                    }
                    else
                    {
                        explosionZombi = false;
                        zombiActivo = false;
                        CharacterController.Enabled = false;
                        animacion.Visible = false;
                    }
                }
                else
                {

                    animacion.Visible = true;
                    animacion.nextFrameRender(time, animacionActual, orientacionJugador, Pose.Orientation.GetColumn(0));

                }

                // Emergence ends here rather than in Update; node walking starts with animation 0
                // and a fresh heading.
                if (rutaZombi.estado == estadoActualRuta.salida)
                {
                    if (muerto == false)
                    {
                        if (animacion.GetFinalAnimacion == true)
                        {
                            rutaZombi.estado = estadoActualRuta.nodo;
                            animacionActual = 0;
                            paso = 0;
                        }
                    }
                }

            }
        }

        #endregion
    }
}
