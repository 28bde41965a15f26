/*
 * Drives a first-person player built on a DigitalRune DynamicCharacterController. Initialize
 * creates the controller and sets the collision-filter rules, then Update runs once per frame: it
 * reads gamepad and keyboard input to move and turn the player, fire hitscan rays, throw grenades,
 * switch weapons and play out death. Much of the state passes through static DatoGeneralesStaticos
 * fields and through flags such as GetCambiaArma, SetMuestraArma and GetGranada, which other code
 * reads or sets to finish a weapon swap or a grenade throw. Shots cast rays from the camera pose
 * into the simulation's collision domain. Hits on bodies named "Zombi" are exposed through
 * GetObjectColisionDisparo and the position getters, while other rigid-body hits leave decals in
 * the Impactos particle system that drawImpactos renders. Initialize must run before Update, Pose
 * or CambiaPosicionJugador, since all of them use CharacterController.
 */
using System;
using System.Linq;
using DigitalRune.Geometry;
using DigitalRune.Geometry.Collisions;
using DigitalRune.Geometry.Meshes;
using DigitalRune.Geometry.Shapes;
using DigitalRune.Mathematics;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Mathematics.Statistics;
using DigitalRune.Physics;
using DigitalRune.Physics.ForceEffects;
using DigitalRune.Physics.Specialized;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace _meldaLor
{
	/// <summary>
	/// A first-person shooter player that is controlled via gamepad and keyboard input.
	/// </summary>
	public class Player
	{
        /// <summary>
        /// Added to valanceoCabeza on each frame the left stick has vertical input: 1 when walking,
        /// 2 while the left stick is clicked.
        /// </summary>
        float velocidadValanceo = 1;
		/// <summary>
		/// The factor used to scale the velocity of the thumb sticks.
		/// </summary>
		private const float ThumbStickFactor = 15;

        /// <summary>
        /// Written as 15 or 8 by the sprint logic in Update and kept at 15 while agachado is true.
        /// </summary>
        float maximoLinearVelocityMagnitude = 8;

        /// <summary>
        /// Passed to armaJugador.UpdateAnimacion each frame; Update sets it to 0.1 while sprinting
        /// and back to 0.02 otherwise.
        /// </summary>
        public float anguloAndar = 0.02f;
		/// <summary>
		/// The initial jump velocity.
		/// </summary>
		private const float JumpVelocity = 4;

		/// <summary>
		/// The maximum time after jump start that the jump button can be released to use a higher 
		/// jump velocity.
		/// </summary>
		/// <remarks>
		/// This allows the player to create higher jumps by holding the jump button for a certain
		/// time.
		/// </remarks>
		private const float DynamicJumpTime = 1f / 6f;

        Impactos impactosJugador;

        public Weapon armaJugador;

        /// <summary>
        /// Scales the right-stick turn rate in UpdateOrientation together with ThumbStickFactor and
        /// sensivilidadMando.
        /// </summary>
        float AngularVelocityMagnitude = 0.2f;

        float maximoAngularVelocityMagnitude = 0.2f;
        /// <summary>
        /// Hit points. Medkits in Update raise it up to DatoGeneralesStaticos.maximaSaludGrande,
        /// and a value of zero or less starts the death sequence.
        /// </summary>
        public int salud = 10;

        public bool zombiColision = false;

        /// <summary>
        /// Set to the weapon's recoil on each shot, then changed and reset by the recoil return in
        /// UpdateOrientation.
        /// </summary>
        float retrocesoAcumulado = 0;

        /// <summary>
        /// Stick sensitivity, always 0.15 times the global setting. It is recomputed whenever
        /// Update sees the refresh flag.
        /// </summary>
        float sensivilidadMando = 0.1f;

        /// <summary>
        /// Only StandUp writes this, setting it to false. While it is true, Update leaves the
        /// maximum speed alone and skips the head-bob step.
        /// </summary>
        bool agachado = false;

        /// <summary>
        /// Grows by velocidadValanceo each frame the left stick's Y axis is non-zero and drops to 0
        /// as soon as it is exactly zero.
        /// </summary>
        public float valanceoCabeza = 0;

        /// <summary>
        /// Accumulates retroceso on every UpdateOrientation call, so it rises during the recoil
        /// kick and falls during the return.
        /// </summary>
        float _zTretroceso;
        /// <summary>
        /// Grows by 1 per frame while RightShoulder is held. Read through GetFuerzaGranada, which
        /// clamps it.
        /// </summary>
        float fuerzaGranada;
        public float LinearVelocityMagnitude;
        bool muere = false;

        /// <summary>
        /// Toggled by ToggleHulk to choose between two body masses.
        /// </summary>
        bool _isHulk;
        bool _lanzaGranada;
        bool _escondeArma;
        bool _cambiarArma;
        bool _muestraArma;

        /// <summary>
        /// Body pose captured on the first death frame. Each later frame snaps the body back to it
        /// while the capsule shrinks.
        /// </summary>
        DigitalRune.Geometry.Pose poseMuerteJugador;

        bool guardaPosicionMuerte = false;

        public float tiempoGolpe = 0;

        /// <summary>
        /// Static, so it is shared by every Player instance. Set true when a shot fires and false
        /// when trigger-release vibration decays.
        /// </summary>
        public static bool repiteSonido;
        /// <summary>
        /// Read and cleared by outside code. Update sets it true when RightShoulder is released
        /// with stored grenade force.
        /// </summary>
        public bool GetGranada
        {
            set { _lanzaGranada = value; }
            get { return _lanzaGranada; }
        }

        /// <summary>
        /// Set true when the hide animation finishes with the player alive. Outside code reads it
        /// to swap weapons, and the show phase clears it.
        /// </summary>
        public bool GetCambiaArma
        {
            set { _cambiarArma = value; }
            get { return _cambiarArma; }
        }

        /// <summary>
        /// Setting this true starts the show phase in Update, which lowers the weapon back to
        /// armaPosicionYDefaul.
        /// </summary>
        public bool SetMuestraArma
        {
            set { _muestraArma = value; }
        }

        /// <summary>
        /// Becomes true on the frame after health first reaches zero, once the hide branch has run.
        /// </summary>
        public bool GetMuerte
        {
            get { return muere; }
        }

        float retroceso;

        bool retrocesoActivo;

        /// <summary>
        /// The getter clamps to 15–30: a one-frame tap (force 1) throws at 15, and holding for 40
        /// frames gives 30. Nothing in this class resets the raw value, so the setter is the only
        /// way to clear it.
        /// </summary>
        public float GetFuerzaGranada
        {
            get { return MathHelper.Clamp(fuerzaGranada,15f,30f); }
            set { fuerzaGranada = value;}
        }
		/// <summary>
		/// Gets the linear velocity of the player.
		/// </summary>
		public Vector3 MovimientoVelocidadJugador { get; private set; }

        /// <summary>
        /// Null until Initialize runs; nearly every member depends on it.
        /// </summary>
        public DynamicCharacterController CharacterController { get; private set; }

        Simulation _simulation;

		/// <summary>
		/// Time since the last jump start.
		/// </summary>
		private float _timeSinceLastJump;

		/// <summary>
		/// Yaw around the world up, in radians.
		/// </summary>
		private float _yaw;

        /// <summary>
        /// Static flag shared by all instances. Update spends one frame in the menu branch and
        /// clears it there.
        /// </summary>
        public static bool ActivoMenuCompra;

		/// <summary>
		/// Pitch around side axis, in radians.
		/// </summary>
		private float _pitch;
        GamePadState actualEstado;

        Cue sonidoAtaud;
        Cue sonidoImpacto;

        Cue sonidoSinBalas;
        bool sonidoSinBalasActivo;
        int tipoSonido;

		/// <summary>
        /// Gets the local orientation of the player.
		/// </summary>
		/// <value>The local orientation.</value>
		public Pose Pose
		{
			get
			{
				Vector3F position = CharacterController.Position;
                // In QuaternionF.CreateRotationY(_yaw) * QuaternionF.CreateRotationX(_pitch),
                // pitch is applied first in the player's local frame and yaw then turns about
                // world up. Update rebuilds the same orientation to rotate movement input.
                QuaternionF orientation = QuaternionF.CreateRotationY(_yaw) * QuaternionF.CreateRotationX(_pitch);
				return new Pose(position, orientation);
			}
		}

        public CollisionObject GetObjectColisionDisparo
        {
            // Holds the collision object of the last zombie hit found by a main shot. Misses and
            // non-rigid-body hits leave it unchanged; a later non-zombie hit or this setter clears
            // it.
            get { return colisionDisparoObject; }
            set { colisionDisparoObject = value; }
        }

        /// <summary>
        /// Reusable ray for GeneraImpacto, which moves it on each call instead of allocating a new
        /// shape.
        /// </summary>
        RayShape ray;

        CollisionObject rayCollisionObject;

        ContactSet contactSet;

        CollisionObject colisionDisparoObject;


        public Vector3F GetPosicionColision
        {
            get { return posicionColision; }
        }

        public Vector3F GetLocalPosicionColisionDisparo
        {
            get { return localPosicionColisionDisparo; }
        }

        /// <summary>
        /// World and body-local contact points of the last zombie hit, updated together with
        /// colisionDisparoObject.
        /// </summary>
        Vector3F posicionColision = Vector3F.Zero;
        Vector3F localPosicionColisionDisparo = Vector3F.Zero;

        float recorridoRetroceso = 0;

        /// <summary>
        /// Recoil state. recorridoRetroceso is the distance travelled by the kick, and
        /// vueltaRetroceso marks the return phase.
        /// </summary>
        float maxLimiteVuelta = 0;
        bool vueltaRetroceso;
		/// <summary>
		/// Initializes a new instance of the <see cref="Player" /> class.
		/// </summary>
		public Player()
		{
            retroceso = 0;

            impactosJugador =new Impactos();
            guardaPosicionMuerte = false;
            poseMuerteJugador = Pose.Identity;

            zombiColision = false;

            //general raycast in scene
            ray = new RayShape(new Vector3F(100, 100, 100), new Vector3F(1, 0, 0), 1000);
            // StopsAtFirstHit limits the ray to its first hit along the direction. The origin set
            // here is replaced on every GeneraImpacto call.
            ray.StopsAtFirstHit = true;

            // Wraps the field ray, so changing ray.Origin or ray.Direction later moves this
            // collision object too, with no rebuild.
            rayCollisionObject = new CollisionObject(new GeometricObject(ray, Pose.Identity));
            // Group 2 is the group that Initialize's filter keeps away from groups 1, 2, 4 and 6,
            // so the ray ignores the player's own group-1 capsule.
            rayCollisionObject.CollisionGroup = 2;


            contactSet = null;

            // For example, a global setting of 2 gives 0.3, which UpdateOrientation multiplies by
            // ThumbStickFactor 15 to get 4.5.
            sensivilidadMando = 0.15f * DatoGeneralesStaticos.sensivilidadMando;
		}

        /// <summary>
        /// cambiamos la posicion del jugador por el selecicoanmiento del mapa
        /// </summary>
        /// <param name="posicionNueva">nueva posicion</param>
        public void CambiaPosicionJugador(Vector3 posicionNueva)
        {
            // Moves the controller directly, without a physics move, for example after a map is
            // chosen.
            CharacterController.Position = new Vector3F(posicionNueva.X, posicionNueva.Y, posicionNueva.Z);
        }


		/// <summary>
		/// Initializes the player in the specified simulation.
		/// </summary>
		public void Initialize(Simulation simu)
		{
            _simulation = simu;

			// Create a physical object that represents the player and add it to the simulation.
			CharacterController = new DynamicCharacterController(_simulation);

			// The controller starts 1.8 below the stored start point on Y.
			CharacterController.Position = new Vector3F(ZSurvivalsGame.posicionInicioJugador.X, ZSurvivalsGame.posicionInicioJugador.Y - 1.8f, ZSurvivalsGame.posicionInicioJugador.Z);

			// Gravity is applied by the controller itself. The simulation-wide Gravity effect is
			// excluded for this body further down.
			CharacterController.Gravity = 30f;
            CharacterController.Height = 2;
            CharacterController.Body.UserData = null;
            CharacterController.Width = 1.5f;
            CharacterController.Body.CcdEnabled = false;
            CharacterController.Body.Name = "Jugador";
			// We need to exclude the player body from the effect of gravity and damping.
            CharacterController.Body.MassFrame.Mass = 5000;
            CharacterController.IsClimbing = false;

            // The lambda captures this player's body, so only that body is taken out of the
            // effect.
            GlobalAreaOfEffect exclusion = new GlobalAreaOfEffect {Exclude = rigidBody =>rigidBody == CharacterController.Body};
            // First() throws if the simulation has no Gravity or Damping effect, so both must be
            // added before Initialize. Assigning AreaOfEffect replaces any earlier exclusion, so
            // only the latest initialized player's body is excluded.
            _simulation.ForceEffects.OfType<Gravity>().First().AreaOfEffect = exclusion;
            _simulation.ForceEffects.OfType<Damping>().First().AreaOfEffect = exclusion;

            //modificamos la coliciones para que no afecte la coleccion de los enemigos de tal manera que puedan los jugadores andar sin noguno bloqueo alrededor del mapa por con gallinero

            //collision de jugador
            CharacterController.CollisionGroup = 1;

            //indico con codigos(que esta en la captulo de collisiones) que el grupo jugador(1) no se chocaran con el grupo 2(grupo de enemigos)
            var filter = (_simulation.CollisionDomain.CollisionDetection.CollisionFilter as CollisionFilter);

            //informacion de a que group de coliciones pertenece la coliesion
            filter.Set(1, 2, false);


            //inidico que no quiero que se choquen los enemigos entre ellos
            filter = (_simulation.CollisionDomain.CollisionDetection.CollisionFilter as CollisionFilter);
            // The filter is simulation-wide, so these pair settings also cover probes, rays and
            // enemies that use the same group numbers. If the domain's filter is not a
            // CollisionFilter, the as-cast gives null and Set throws.
            filter.Set(2, 2, false);


            //para los objetos  

            //que el jugador no se choca con las balas del enemigo
            filter = (_simulation.CollisionDomain.CollisionDetection.CollisionFilter as CollisionFilter);
            filter.Set(1, 5, false);


            //que el enemigo no se choca con las balas del player
            filter = (_simulation.CollisionDomain.CollisionDetection.CollisionFilter as CollisionFilter);
            filter.Set(2, 6, false);

            //que el zambi no se choca con las explociones

            filter = (_simulation.CollisionDomain.CollisionDetection.CollisionFilter as CollisionFilter);
            filter.Set(2,4, false);

            //tampoco el jugador
            filter = (_simulation.CollisionDomain.CollisionDetection.CollisionFilter as CollisionFilter);
            filter.Set(1,4, false);

            
		}


        /// <summary>
        /// Must run before drawImpactos and before shots write decal particles, because both use
        /// the Impactos instance's content.
        /// </summary>
        public void loadContent(Game game,GraphicsDevice device, ContentManager content)
        {
            impactosJugador.LoadContent(game,device, content);
        }
		/// <summary>
		/// Updates the player using the input state of the gamepad and the keyboard.
		/// </summary>
		/// <param name="gameTime">The game time.</param>
		/// <param name="poseCamera">The pose of the camera.</param>
		/// <param name="soundBank">The sound bank.</param>
		public void Update(GameTime gameTime, Pose poseCamera,SoundBank soundBank)
        {
            // One-shot refresh flag: it is consumed here so the recomputation happens once per
            // change.
            if (DatoGeneralesStaticos.actualizaSensivilidadMando)
            {
                DatoGeneralesStaticos.actualizaSensivilidadMando = false;

                sensivilidadMando = 0.15f * DatoGeneralesStaticos.sensivilidadMando;
            }

            // The small kit adds to current health and caps at the large-kit maximum. For example,
            // 7 + 5 with a maximum of 10 gives 10.
            if (DatoGeneralesStaticos.botiquiPequeño)
            {
                DatoGeneralesStaticos.botiquiPequeño = false;
                salud += DatoGeneralesStaticos.maximaSaludPequeño;
                if (salud > DatoGeneralesStaticos.maximaSaludGrande)
                    salud = DatoGeneralesStaticos.maximaSaludGrande;

            }
            if (DatoGeneralesStaticos.botiquiGrande)
            {
                DatoGeneralesStaticos.botiquiGrande = false;
                salud = DatoGeneralesStaticos.maximaSaludGrande;

            }

            // Published every frame, including while the buy menu is active, so the HUD value
            // follows medkits applied above.
            DatoGeneralesStaticos.informacionSaludJugador = salud;


            // actualEstado feeds only the left-stick movement below; other input goes through the
            // Input helper.
            actualEstado = GamePad.GetState(DatoGeneralesStaticos.mandoJugador);
            // Motion and turning use this global per-frame factor rather than gameTime.
            float deltaTime = ZSurvivalsGame.movimientoPorSegundo;

            if (!ActivoMenuCompra)
            {

                if (armaJugador!=null)
                {
                    armaJugador.UpdateAnimacion(gameTime,anguloAndar,soundBank);
                }
                //en este caso el usuario quiere cambiar el lado de arma
                if (Input.IsPressed(Buttons.Y)&&!_cambiarArma&&!_escondeArma&&!_muestraArma&&DatoGeneralesStaticos.ArmaSecundaria!=tiposArmasGenerales.ninguna)
                {
                    _escondeArma = true;
                    DatoGeneralesStaticos.llevaArmaPrincipal = !DatoGeneralesStaticos.llevaArmaPrincipal;
                }

                // Only raises a request flag; the mask itself is handled elsewhere.
                if (Input.IsPressed(Buttons.A)&&DatoGeneralesStaticos.mascaraGas&&!DatoGeneralesStaticos.gameInPaused)
                {
                    DatoGeneralesStaticos.ponerseMascara = true;
                }

                //explociona la bomba especial
                if (Input.IsPressed(Buttons.LeftShoulder) && DatoGeneralesStaticos.bombaEspecial>0)
                {
                    // Using the special bomb spends the whole stock at once.
                    DatoGeneralesStaticos.bombaEspecial = 0;
                    DatoGeneralesStaticos.generaExplosionBomba = true;
                }

                //este animación la hago para que quede un arma ilustrativa
                if (_escondeArma)
                {
                   
                    // The hide branch is also the second step of death: when health is gone, the
                    // weapon is lowered and muere is set here, not on the frame health hit zero.
                    if (salud <=0)
                    {
                        muere = true;
                    }
                    if (armaJugador != null)
                    {
                        // Raises the weapon's screen Y by 20 per frame until it passes 920. The
                        // clamp below pins it at exactly 920.
                        armaJugador.SetPositionY = armaJugador.Position.Y + 20;
                        if (armaJugador.Position.Y > 920f)
                        {
                            _escondeArma = false;
                            // A dead player finishes the hide without asking for a weapon swap.
                            if (salud > 0)
                            {
                                _cambiarArma = true;
                            }
                            armaJugador.SetPositionY = 920;
                        }
                    }
                    else
                    {
                        // With no weapon, the hide ends immediately and the swap request is raised
                        // at once.
                        if (salud > 0)
                        {
                            _cambiarArma = true;
                        }
                        _escondeArma = false;
                    }
                    

                }


                // Death takes two frames to start. On the first frame muere is false, so the else
                // branch stops vibration and starts the hide; on the next frame the hide branch
                // sets muere and the shrinking begins.
                if (salud<=0)
                {
                    if (muere)
                    {
                        // The pose is saved once, so every later frame restores the same spot
                        // while the controller is disabled.
                        if (!guardaPosicionMuerte)
                        {
                            guardaPosicionMuerte = true;
                            poseMuerteJugador = this.CharacterController.Body.Pose;
                        }
                        CharacterController.Enabled = false;
                        CharacterController.Body.Pose = poseMuerteJugador;
                        // Each frame shrinks the capsule by 0.05 down to the minimums below. From
                        // Height 2 and Width 1.5 that takes 34 frames for the height (to 0.3) and
                        // 27 frames for the width (to 0.15).
                        CharacterController.Height -= 0.05f;
                        CharacterController.Width -= 0.05f;
                        if (CharacterController.Width<0.15f)
                        {
                            CharacterController.Width = 0.15f;
                        }
                        if (CharacterController.Height<0.3)
                        {
                            CharacterController.Height = 0.3f;
                        }

                        CharacterController.Body.UserData = null;
                    }
                    else
                    {
                        GamePad.SetVibration(DatoGeneralesStaticos.mandoJugador, 0f, 0f);
                        _escondeArma = true;
                    }
                }

                //en este caso el usuario va a cambiar de arma
                if (_muestraArma)
                {
                    // Entering the show phase clears the swap request, so outside code sees
                    // GetCambiaArma false once it has set SetMuestraArma.
                    _cambiarArma = false;
                    if (armaJugador != null)
                    {
                        armaJugador.SetPositionY = armaJugador.Position.Y - 20f;
                        // Lowers the weapon by 20 per frame until it goes below its default Y,
                        // then clamps it there and ends the show phase.
                        if (armaJugador.Position.Y < armaJugador.armaPosicionYDefaul)
                        {
                            armaJugador.SetPositionY = armaJugador.armaPosicionYDefaul;
                            _muestraArma = false;
                        }
                    }
                    else
                    {
                        _muestraArma = false;
                    }                  
                }
                // Grenades, firing, turning and movement all need health above zero. A dead player
                // gets no Move call at all.
                if (salud>0)
                {
                    //lanza granadas
                    if (DatoGeneralesStaticos.numeroGranadas > 0)
                    {
                        if (Input.IsDown(Buttons.RightShoulder))
                        {
                            fuerzaGranada += 1;
                        }

                        // On release with stored force, one grenade is used. Because fuerzaGranada
                        // is not reset here, each later frame with the button up repeats this
                        // until outside code clears it through GetFuerzaGranada.
                        if (!Input.IsDown(Buttons.RightShoulder) && fuerzaGranada > 0)
                        {
                            _lanzaGranada = true;
                            DatoGeneralesStaticos.numeroGranadas--;
                        }
                    }

                    if (armaJugador != null)
                    {

                        // Automatic weapons fire while the trigger is held; others use
                        // Input.IsPressed.
                        if (armaJugador.automatica ? Input.IsDown(Buttons.RightTrigger) : Input.IsPressed(Buttons.RightTrigger))
                        {
                            // A shot needs no weapon-switch phase running, the weapon's
                            // proximoDisparo set, and at least one round. Otherwise control goes
                            // to the empty/decay branch.
                            if (!_cambiarArma && !_muestraArma && !_escondeArma && armaJugador.proximoDisparo && armaJugador.Balas > 0)
                            {
                                armaJugador.Balas--;

                                //guardamos el numero de balas actual
                                if (DatoGeneralesStaticos.llevaArmaPrincipal)
                                {
                                    // Ammo is saved per slot so the menu branch can restore it
                                    // into armaJugador.Balas.
                                    DatoGeneralesStaticos.municionArmaPrincipal = armaJugador.Balas;
                                }
                                else
                                {
                                    DatoGeneralesStaticos.municionArmaSecundaria = armaJugador.Balas;

                                }

                                //algunas armas por diseño doble realiza un solo disparo
                                //en este caso es necesario enviar un parametro para que
                                //controle si ahora realmente tienen que disparar
                                //es decir el animacion esta al final del todo
                                repiteSonido = true;

                                // Resetting vueltaRetroceso while keeping recorridoRetroceso means
                                // a shot during the recoil return resumes the kick from the
                                // current distance, so it passes 0.03 sooner.
                                armaJugador.reiniciaSonido();
                                vueltaRetroceso = false;
                                armaJugador.proximoDisparo = false;
                                // Setting retrocesoActivo starts the recoil sequence that
                                // UpdateOrientation steps each frame.
                                retrocesoAcumulado = armaJugador.retroceso;
                                retrocesoActivo = true;


                                // Vibration ramps up by 0.02 per shot, capped at the weapon
                                // default. The animation check below can jump it straight to the
                                // default.
                                armaJugador.vibracion = MathHelper.Clamp(armaJugador.vibracion + 0.02f, 0f, armaJugador.vibracionDefaul);
                                GamePad.SetVibration(DatoGeneralesStaticos.mandoJugador, armaJugador.vibracion, armaJugador.vibracion);


                                // The raycast and hit handling run only when the weapon animation
                                // is not already active.
                                if (!armaJugador.animacionActiva)
                                {
                                    armaJugador.vibracion = armaJugador.vibracionDefaul;
                                    GamePad.SetVibration(DatoGeneralesStaticos.mandoJugador, armaJugador.vibracionDefaul, armaJugador.vibracionDefaul);

                                    armaJugador.animacionActiva = true;
                                    Vector3F disparoPosicion = poseCamera.Position;

                                    
                                    // Hitscan weapons: Check if target (enemy) is hit immediately.
                                    Vector3F direction = poseCamera.ToWorldDirection(Vector3F.Forward);

                                    // A new local ray per shot, hiding the reusable field.
                                    // GeneraImpacto uses that field instead.
                                    var ray = new RayShape(disparoPosicion, direction, 1000) { StopsAtFirstHit = true };

                                    var rayCollisionObject = new CollisionObject(new GeometricObject(ray, Pose.Identity));
                                    // Same group as the field ray, so the player's own capsule is
                                    // never the first hit.
                                    rayCollisionObject.CollisionGroup = 2;

                                    // GetContacts returns nothing when the ray hits nothing, and
                                    // FirstOrDefault then gives null.
                                    var contactSet = _simulation.CollisionDomain.GetContacts(rayCollisionObject).FirstOrDefault();

                                    if (contactSet != null && contactSet.Count > 0)
                                    {
                                        var contact = contactSet[0];
                                        var position = contact.Position;
                                        var normal = contact.Normal;
                                        // Contact normals point from A to B. When the ray is A,
                                        // the normal is flipped so it points out of the surface
                                        // that was hit.
                                        if (contactSet.ObjectA == rayCollisionObject)
                                        {
                                            // normal points away from B.
                                            normal = -normal;
                                        }

                                        // Picks whichever side of the pair is not the ray,
                                        // together with the contact point in that object's local
                                        // frame.
                                        var collisionObject = (contactSet.ObjectA == rayCollisionObject) ? contactSet.ObjectB : contactSet.ObjectA;
                                        var localPositionInCollisionObject = (contactSet.ObjectA == rayCollisionObject) ? contact.PositionBLocal : contact.PositionALocal;

                                        // Only rigid bodies count. Hits on collision objects
                                        // without a RigidBody are ignored entirely.
                                        var target = collisionObject.GeometricObject as RigidBody;
                                        if (target != null)
                                        {
                                            if (target.Name != "Zombi")
                                            {
                                                // Shooting a body named "Cruz" unlocks one special
                                                // weapon per map, at most once while
                                                // armamentoExpecialActivo is false. Map numbers 1 to
                                                // 3 clear indices 0 to 2 of armasBloqueadas. The hit
                                                // still leaves a decal below.
                                                if (target.Name == "Cruz")
                                                {
                                                    if (!DatoGeneralesStaticos.armamentoExpecialActivo)
                                                    {
                                                        if (DatoGeneralesStaticos.numeroMapa == 1)
                                                        {
                                                            GeneraEfectoParaArmamentoExpecial(new Vector3F(5, -14, -18));
                                                            DatoGeneralesStaticos.armasBloqueadas[0] = 0; //habilitamos la siguiente arma
                                                        }

                                                        if (DatoGeneralesStaticos.numeroMapa == 2)
                                                        {
                                                            GeneraEfectoParaArmamentoExpecial(new Vector3F(-30.48f, -12.41f, -20.53f));
                                                            DatoGeneralesStaticos.armasBloqueadas[1] = 0;

                                                        }

                                                        if (DatoGeneralesStaticos.numeroMapa == 3)
                                                        {
                                                            GeneraEfectoParaArmamentoExpecial(new Vector3F(-0.5f, -14, 14));
                                                            DatoGeneralesStaticos.armasBloqueadas[2] = 0;
                                                        }



                                                        // Cue name as stored in the sound bank. A new cue is
                                                        // fetched each time it plays.
                                                        sonidoAtaud = soundBank.GetCue("bisagra");
                                                        sonidoAtaud.Play();

                                                        DatoGeneralesStaticos.armamentoExpecialActivo = true;
                                                    }
                                                }


                                                if (armaJugador is WeaponThompson || armaJugador is WeaponSten || armaJugador is WeaponMiniGun || armaJugador is WeaponBrownig)
                                                {
                                                    // The three branches cover the results 0, 1 and 2,
                                                    // picking one of three cues at random.
                                                    tipoSonido = ZSurvivalsGame.rnd.Next(0, 3);

                                                    if (tipoSonido == 0)
                                                    {
                                                        sonidoImpacto = soundBank.GetCue("ricochet1");
                                                    }
                                                    if (tipoSonido == 1)
                                                    {
                                                        sonidoImpacto = soundBank.GetCue("ricochet2");
                                                    }
                                                    if (tipoSonido == 2)
                                                    {
                                                        sonidoImpacto = soundBank.GetCue("ricochet3");
                                                    }


                                                    sonidoImpacto.Play();
                                                }

                                                // These two weapons cast five offset rays instead of
                                                // leaving a single mark. Three rays are spread
                                                // sideways (eje 0) and two vertically (eje 1).
                                                if (armaJugador is WeaponGunB || armaJugador is WeaponM18)
                                                {
                                                    GeneraImpacto(RandomHelper.NextFloat(RandomHelper.Random, 0.2f, 0.3f),0, poseCamera);

                                                    GeneraImpacto(RandomHelper.NextFloat(RandomHelper.Random, -0.3f, -0.2f),0, poseCamera);

                                                    GeneraImpacto(RandomHelper.NextFloat(RandomHelper.Random, -0.05f, 0.05f), 0, poseCamera);

                                                    GeneraImpacto(RandomHelper.NextFloat(RandomHelper.Random, 0.2f, 0.3f),1, poseCamera);
                                                    GeneraImpacto(RandomHelper.NextFloat(RandomHelper.Random, -0.3f, -0.2f),1, poseCamera);
                                                }
                                                else
                                                {
                                                    // A non-zombie hit clears the stored zombie target,
                                                    // so outside code does not treat an old target as
                                                    // this shot's hit.
                                                    colisionDisparoObject = null;
                                                    // The decals form a ring buffer, so the next free
                                                    // slot is start plus active count, wrapped. For
                                                    // example, start 90, 20 active and a maximum of 100
                                                    // give slot 10.
                                                    int index = (impactosJugador._decals.ParticleStartIndex + impactosJugador._decals.NumberOfActiveParticles) % impactosJugador._decals.MaxNumberOfParticles;
                                                    int particlesAdded = impactosJugador._decals.AddParticles(1, null);

                                                    // AddParticles returns how many it added. When none
                                                    // fit, no per-particle values are written.
                                                    if (particlesAdded > 0)
                                                    {
                                                        var positions = impactosJugador._decals.Parameters.Get<Vector3F>("Position");
                                                        positions.Values[index] = position + normal * 0.01f; // Small offset to prevent z-fighting.

                                                        var normals = impactosJugador._decals.Parameters.Get<Vector3F>("Normal");
                                                        normals.Values[index] = normal;

                                                        var axis = impactosJugador._decals.Parameters.Get<Vector3F>("Axis");
                                                        axis.Values[index] = normal == Vector3F.Up || normal == Vector3F.Down ? Vector3F.Backward : Vector3F.Up; // Arbitrary axis that is not parallel to the normal.
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // The zombie hit is only recorded here; applying
                                                // damage is left to code that reads these
                                                // properties.
                                                colisionDisparoObject = collisionObject;
                                                localPosicionColisionDisparo = localPositionInCollisionObject;
                                                posicionColision = position;


                                            }
                                        }
                                    }
                                    
                                }
                            }
                            else
                            {
                                // The empty-click cue plays once per trigger press.
                                // sonidoSinBalasActivo is cleared only when the trigger is
                                // released.
                                if (armaJugador.Balas<=0)
                                {
                                    sonidoSinBalas = soundBank.GetCue("sonidoSinMunicion");
                                    if (!sonidoSinBalasActivo)
                                    {
                                        sonidoSinBalas.Play();
                                        
                                        sonidoSinBalasActivo = true;
                                    }
                                }
                                // While a shot cannot fire, vibration fades by 0.02 per frame. For
                                // example, from 0.5 it reaches 0 in 25 frames.
                                if (armaJugador.vibracion>0)
                                {
                                    armaJugador.vibracion = MathHelper.Clamp(armaJugador.vibracion - 0.02f, 0f, armaJugador.vibracionDefaul);
                                    GamePad.SetVibration(DatoGeneralesStaticos.mandoJugador, armaJugador.vibracion, armaJugador.vibracion);
                                }
                             }
                        }
                        else
                        {
                            // Trigger released: re-arms the empty-click cue and fades vibration.
                            // repiteSonido is cleared only while some vibration remains.
                            sonidoSinBalasActivo = false;
                            if (armaJugador.vibracion > 0)
                            {
                                repiteSonido = false;
                                armaJugador.vibracion = MathHelper.Clamp(armaJugador.vibracion - 0.02f, 0f, armaJugador.vibracionDefaul);
                                GamePad.SetVibration(DatoGeneralesStaticos.mandoJugador, armaJugador.vibracion, armaJugador.vibracion);
                            }
                        }
                    }
                    // Orientation is updated first so that movement this frame uses the new yaw
                    // and pitch.
                    UpdateOrientation(deltaTime,gameTime);
                    QuaternionF orientation = QuaternionF.CreateRotationY(_yaw) * QuaternionF.CreateRotationX(_pitch);

                    // Built in player-local space: -Z is forward and +X is right. W and S, or A
                    // and D together, cancel out.
                    Vector3F motion = Vector3F.Zero;
                    var keyConsola = Keyboard.GetState();
                    if (keyConsola.IsKeyDown(Keys.W))
                    {
                        motion.Z -= 1;
                    }
                    keyConsola = Keyboard.GetState();
                    if (keyConsola.IsKeyDown(Keys.S))
                    {
                        motion.Z += 1;
                    }
                    keyConsola = Keyboard.GetState();
                    if (keyConsola.IsKeyDown(Keys.A))
                    {
                        motion.X -= 1;
                    }
                    keyConsola = Keyboard.GetState();
                    if (keyConsola.IsKeyDown(Keys.D))
                    {
                        motion.X += 1;
                    }


                    motion.X += actualEstado.ThumbSticks.Left.X;
                    // Stick up is positive Y, which maps to the local forward direction -Z.
                    motion.Z -= actualEstado.ThumbSticks.Left.Y;


                    var estadoControlArriba = Input.GamePadState;

                    // Clicking the left stick sprints: speed 15, larger weapon sway and double
                    // head-bob step. Releasing it returns to speed 8.
                    if(estadoControlArriba.Buttons.LeftStick==ButtonState.Pressed)
                    {
                        maximoLinearVelocityMagnitude = 15;
                        LinearVelocityMagnitude = 15;
                        anguloAndar = 0.1f;
                        velocidadValanceo = 2;
                    }
                    else
                    {
                        velocidadValanceo = 1;
                        LinearVelocityMagnitude = 8;
                        anguloAndar = 0.02f;

                        if (!agachado)
                        {
                            maximoLinearVelocityMagnitude = 8;
                        }
                    }

                    // The rotation includes pitch, so looking up or down gives horizontal input a
                    // Y part. The gravity check below removes that part.
                    motion = orientation.Rotate(motion);

                    keyConsola = Keyboard.GetState();
                    // Vertical input is added after the rotation, so R/F and the D-pad move along
                    // world Y.
                    if (keyConsola.IsKeyDown(Keys.R) || Input.GamePadState.DPad.Up == ButtonState.Pressed)
                    {
                        motion.Y += 1;
                    }
                    keyConsola = Keyboard.GetState();
                    if (keyConsola.IsKeyDown(Keys.F) || Input.GamePadState.DPad.Down == ButtonState.Pressed)
                    {
                        motion.Y -= 1;
                    }

                    bool hasLadderContact = HasLadderContact();
                    // Climbing is on when the body touches a "Ladder" body or a ledge probe finds
                    // an edge just above.
                    CharacterController.IsClimbing = hasLadderContact || HasLedgeContact();

                    
                    // Vertical motion survives only on a ladder or with zero controller gravity.
                    if (CharacterController.Gravity != 0 && !hasLadderContact)
                    {
                        // Ignore vertical inputs when air-born. This way the camera does not move
                        // up/down when the player stands on an edge. (When a ledge is added, 
                        // we do not immediately rise up. We must wait until the feet leave the 
                        // ground.)
                        motion.Y = 0;
                    }


                    // If motion != zero: Normalize vector and scale to linear velocity magnitude.
                    motion.TryNormalize();
                    // After normalization any non-zero input gives the full speed. A stick tilted
                    // 0.1 moves as fast as one fully tilted, and (1,0,-1) becomes unit length
                    // instead of √2.
                    Vector3F velocity = motion * LinearVelocityMagnitude;
                    // Exposes the same world velocity in XNA form.
                    MovimientoVelocidadJugador= velocity.ToXna();


                    // This method never builds a jump impulse, so Move always receives 0 here.
                    float jumpVelocity = 0;
                    _timeSinceLastJump += deltaTime;


                    if (!agachado )
                    {
                        // Head bob follows only the stick's vertical axis; keyboard walking leaves
                        // it at 0.
                        if (Input.GamePadState.ThumbSticks.Left.Y != 0)
                        {
                            if (armaJugador != null)
                            {
                                armaJugador.estaAndando = true;
                            }


                            valanceoCabeza += velocidadValanceo;

                        }
                        else
                        {

                            if (armaJugador != null)
                            {
                                armaJugador.estaAndando = false;
                            }
                           
                            valanceoCabeza = 0;
                        }
                    }
                    
                    


                    // The controller is moved only on alive, out-of-menu frames. The menu branch
                    // below makes its own zero-velocity call.
                    CharacterController.Move(velocity, jumpVelocity, deltaTime);
                }
               


            }
            else
            {
                // The menu flag is consumed in one frame. Update then restores the weapon's rounds
                // from the saved per-slot ammo, for example after a purchase.
                ActivoMenuCompra = false;

                if (DatoGeneralesStaticos.llevaArmaPrincipal)
                {
                    if (armaJugador != null)
                    {
                        armaJugador.Balas = DatoGeneralesStaticos.municionArmaPrincipal;
                    }
                }
                else
                {
                    if (armaJugador != null)
                    {
                        armaJugador.Balas = DatoGeneralesStaticos.municionArmaSecundaria;
                    }
                }


                // A zero-velocity Move still steps the controller while the player stands still in
                // the menu.
                CharacterController.Move(Vector3F.Zero, 0f, deltaTime);
            }
			

            
		}

        /// <summary>
        /// Casts one extra shot ray offset from the camera. With eje 0 the offset is sideways in
        /// world X or Z; with any other eje it is vertical in world Y. Only non-zombie rigid-body
        /// hits get a decal; zombie hits are not recorded here.
        /// </summary>
        public void GeneraImpacto(float offset,int eje, Pose posecamara)
        {
            Vector3F disparoPosicion = posecamara.Position;


            if (eje == 0)
            {

                // When the camera's forward Z lies between -0.2 and 0.18, the view is close to the
                // X axis, so a sideways spread goes along Z. Otherwise it goes along X. For
                // example, forward (1,0,0) puts the offset on Z.
                if (posecamara.ToWorldDirection(Vector3F.Forward).Z > -0.2f &&
                     posecamara.ToWorldDirection(Vector3F.Forward).Z < 0.18f)
                {

                    disparoPosicion.Z += offset;

                }
                else
                {
                    disparoPosicion.X += offset;
                }


            }
            else
            {
                disparoPosicion.Y += offset;
            }
            // Hitscan weapons: Check if target (enemy) is hit immediately.
            Vector3F direction = posecamara.ToWorldDirection(Vector3F.Forward);

            // Changing the field ray also moves rayCollisionObject, which wraps it, so the query
            // below sees the new origin and direction.
            ray.Origin = disparoPosicion;
            ray.Direction = direction;

            contactSet = _simulation.CollisionDomain.GetContacts(rayCollisionObject).FirstOrDefault();

            if (contactSet != null && contactSet.Count > 0)
            {
                var contact = contactSet[0];
                var position = contact.Position;
                var normal = contact.Normal;
                // Same normal flip as the main shot, so decals face out of the hit surface.
                if (contactSet.ObjectA == rayCollisionObject)
                {
                    // normal points away from B.
                    normal = -normal;
                }

                var collisionObject = (contactSet.ObjectA == rayCollisionObject) ? contactSet.ObjectB : contactSet.ObjectA;

                var target = collisionObject.GeometricObject as RigidBody;
                if (target != null)
                {
                    // Like the main shot, a non-zombie hit clears the stored zombie target before
                    // placing a decal.
                    if (target.Name != "Zombi")
                    {
                                   

                        colisionDisparoObject = null;
                        // Same ring-buffer slot calculation as the main shot path.
                        int index = (impactosJugador._decals.ParticleStartIndex + impactosJugador._decals.NumberOfActiveParticles) % impactosJugador._decals.MaxNumberOfParticles;
                        int particlesAdded = impactosJugador._decals.AddParticles(1, null);

                        if (particlesAdded > 0)
                        {
                            var positions = impactosJugador._decals.Parameters.Get<Vector3F>("Position");
                            positions.Values[index] = position + normal * 0.01f; // Small offset to prevent z-fighting.

                            var normals = impactosJugador._decals.Parameters.Get<Vector3F>("Normal");
                            normals.Values[index] = normal;

                            var axis = impactosJugador._decals.Parameters.Get<Vector3F>("Axis");
                            axis.Values[index] = normal == Vector3F.Up || normal == Vector3F.Down ? Vector3F.Backward : Vector3F.Up; // Arbitrary axis that is not parallel to the normal.
                        }
                    }

                }
            }
        }
        public void salpicaExplosion(Vector3F posicion)
        {
        }


        /// <summary>
        /// Draws all decals and effects from both shot paths; loadContent must have run first.
        /// </summary>
        public void drawImpactos(GameTime gameTime, GraphicsDevice device, Matrix vista, Matrix projeccion)
        {
            impactosJugador.Draw(gameTime, device, vista, projeccion);
        }


        /// <summary>
        /// Used by the "Cruz" hit to place the special-weapon effect at a fixed per-map position.
        /// </summary>
        void GeneraEfectoParaArmamentoExpecial(Vector3F posicion)
        {
            impactosJugador.creaEfectoArmamento(posicion);
        }

        /// <summary>
        /// Turns right-stick input into yaw and pitch and steps the recoil sequence once per call.
        /// Update calls it once per alive frame.
        /// </summary>
        private void UpdateOrientation(float deltaTime, GameTime gametime)
		{
			// The thumb sticks control a first-person view.
			float yaw = 0;
			// With default settings (0.15 × 15 = 2.25), full right-stick X changes yaw by -2.25 ×
			// deltaTime × 0.2 this frame. Pushing right lowers yaw.
			yaw -= Input.GamePadState.ThumbSticks.Right.X * (ThumbStickFactor*sensivilidadMando);

			_yaw += yaw * deltaTime * AngularVelocityMagnitude;
			float pitch = 0;

            // movimientoInvertido flips the sign of stick Y before it reaches pitch.
            if (!DatoGeneralesStaticos.movimientoInvertido)
            {
                pitch += Input.GamePadState.ThumbSticks.Right.Y * (ThumbStickFactor * sensivilidadMando);

            }
            else
            {
                pitch += (-Input.GamePadState.ThumbSticks.Right.Y) * (ThumbStickFactor * sensivilidadMando);
            }

			_pitch += pitch * deltaTime * AngularVelocityMagnitude;

			// Avoid rotating too far up/down.
            _pitch = MathHelper.Clamp(_pitch, -MathHelper.PiOver4, MathHelper.PiOver4);
            

            // Recoil grows by 0.01 per frame until recorridoRetroceso passes 0.03, which is 3 or 4 frames. It
            // then returns at -0.005 per frame until recorridoRetroceso falls below 0, which ends the recoil.
            _zTretroceso += retroceso;

            // The return branch is checked before the kick branch, so on the frame the kick
            // switches to return, the first -0.005 step happens on the next call.
            if (vueltaRetroceso)
            {
                retroceso = -0.005f;

                // retrocesoAcumulado is decreased here by time, while recorridoRetroceso falls by
                // a fixed step per frame.
                retrocesoAcumulado = retrocesoAcumulado - 0.01f * (float)gametime.ElapsedGameTime.TotalSeconds;
                // From 0.03, six steps of 0.005 bring it to about 0; the next one goes negative
                // and ends the recoil.
                recorridoRetroceso -= 0.005f;
                if (recorridoRetroceso < 0)
                {
                    recorridoRetroceso = 0;
                    retroceso = 0f;
                    retrocesoAcumulado = 0;
                    vueltaRetroceso = false;
                    retrocesoActivo = false;
                }

            }

            // The kick adds 0.01 to both retroceso and recorridoRetroceso each frame until the
            // distance passes 0.03.
            if (retrocesoActivo && !vueltaRetroceso)
            {
                retroceso = 0.01f;
                recorridoRetroceso += 0.01f;

                // Removing the last 0.01 leaves the return starting from 0.03 or just under,
                // depending on float rounding.
                if (recorridoRetroceso > 0.03f)
                {
                    recorridoRetroceso -= 0.01f;
                    vueltaRetroceso = true;
                    retrocesoAcumulado = retroceso;
                    retroceso = 0;

                }
            }

		}

		/// <summary>
		/// Switches body mass between 500 and 80. The first call picks 500 and replaces the 5000
		/// set in Initialize.
		/// </summary>
		private void ToggleHulk()
		{
			_isHulk = !_isHulk;

			CharacterController.Body.MassFrame.Mass = _isHulk ? 500 : 80;
		}

		/// <summary>
		/// Sets capsule height to 1.5. It does not touch agachado, which only StandUp changes.
		/// </summary>
		private void Crouch()
		{
			// Shrink capsule when crouching.
			CharacterController.Height = 1.5f;
			CharacterController.Body.UserData = null;
		}

		/// <summary>
		/// Tests for room with a capsule of radius 0.38 and height 1.9 centred 1 above
		/// CharacterController.Position before standing up.
		/// </summary>
		private void StandUp()
		{
            //capsula
			var shape = new CapsuleShape(0.38f, 1.9f);
            // As a group-2 trigger, the probe ignores the player's own group-1 body through
            // Initialize's filter, so only other geometry blocks standing.
            var geometricObject = new GeometricObject(shape, new Pose(CharacterController.Position + 1f * Vector3F.UnitY));
            //objetos de colisiones
            var collisionObject = new CollisionObject(geometricObject)
            {
                CollisionGroup = 2,
                Type = CollisionObjectType.Trigger
            };

            //si no hay nigun objeto delante donde se quiere levanta el jugador
            //entonces lo dejamos que se levante
            if (!_simulation.CollisionDomain.HasContact(collisionObject))
            {

                // On success, speed goes back to 8, agachado is cleared and the capsule height
                // becomes 2.8. If the probe hits anything, nothing changes.
                LinearVelocityMagnitude = 8;
                agachado = false;
                CharacterController.Height = 2.8f;
                CharacterController.Body.UserData = null;
            }
        }

		/// <summary>
		/// Determines whether the player is in a ladder.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the player has contact to a ladder; otherwise, <see langword="false"/>.
		/// </returns>
		private bool HasLadderContact()
		{
            // Lists objects currently touching the player body and keeps only rigid bodies named
            // "Ladder". Touching geometry that is not a RigidBody never counts.
            return _simulation.CollisionDomain.GetContactObjects(CharacterController.Body.CollisionObject)
                                              .Select(collisionObject => collisionObject.GeometricObject)
                                              .OfType<RigidBody>()
                                              .Where(rigidBody => (rigidBody.Name == "Ladder"))
                                              .Any();
	    }

        /// <summary>
        /// A thin box slightly wider than the capsule looks for an edge near head height. For
        /// example, width 1.5 gives a 1.7 × 0.1 × 1.7 box.
        /// </summary>
        private bool HasLedgeContact()
        {
            // The extra 0.2 lets the box reach just past the capsule sides, so a wall edge right
            // in front can be found.
            var boxShape = new BoxShape(CharacterController.Width + 0.2f, 0.1f, CharacterController.Width + 0.2f);

            // The first test sits 1.6 above CharacterController.Position. Anything there means the
            // space above is blocked, so no ledge is reported.
            var geometricObject = new GeometricObject(boxShape)
            {
                Pose = new Pose(CharacterController.Position + new Vector3F(0, 1.6f, 0)),
            };

            // Group 2 and trigger type keep the probe from hitting the player's own body and from
            // taking part in the physics response.
            var collisionObject = new CollisionObject(geometricObject)
            {
                CollisionGroup = 2,
                Type = CollisionObjectType.Trigger
            };

            // Check for obstacles above
            if (_simulation.CollisionDomain.HasContact(collisionObject))
                return false;

            // Check for LedgeContact
            geometricObject.Pose = new Pose(CharacterController.Position + new Vector3F(0, 1.5f, 0));
            // With the space above clear, the same box is moved 0.1 lower. Contact there means an
            // edge top lies between 1.5 and 1.6 above the position.
            if (_simulation.CollisionDomain.HasContact(collisionObject))
                return true;
            
            // No ledge.
            return false;
        }
	}
}
