/*
 * A zombie's projectile, built as a small physics sphere that also acts as a 3D audio emitter, and
 * that the Enable property adds to or removes from the simulation. inicializa places it, arms a
 * one-shot firing sound and enables it. Each Update derives the emitter's position, velocity and
 * facing from the body's pose, sets the body's linear velocity and plays any armed sound. Colision
 * reports whether the body touches anything, and sets GetDañoJugador when the first partner is the
 * body named "Jugador".
 */
using DigitalRune.Geometry;
using DigitalRune.Geometry.Collisions;
using DigitalRune.Geometry.Meshes;
using DigitalRune.Geometry.Shapes;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Physics;
using DigitalRune.Physics.Materials;
using Microsoft.Xna.Framework;
using System.Linq;
using SynapseGaming.LightingSystem.Core;

namespace _meldaLor
{
    class BalaZombi : IAudioEmitter
    {
        #region IAudioEmitter Members
        /// <summary>
        /// The shared simulation that Enable adds the body to or removes it from.
        /// </summary>
        Simulation _simulacion;
        Vector3 position3DSound = Vector3.Zero;
        /// <summary>
        /// The scaled position stored at the end of the previous Update, so that Velocity is a
        /// per-frame difference.
        /// </summary>
        Vector3 antiguaPosicion = Vector3.Zero;

        public Vector3 Position
        {
            get { return position3DSound; }
            set { position3DSound = value; }
        }

        Vector3 forward;
        /// <summary>
        /// Gets or sets the forward direction of the emitter.  
        /// </summary>
        public Vector3 Forward
        {
            get { return forward; }
            set { forward = value; }
        }

        Vector3 velocity;
        /// <summary>
        /// Gets the velocity of the emitter.
        /// </summary>
        public Vector3 Velocity
        {
            get { return velocity; }
            protected set { velocity = value; }
        }

        Vector3 up;
        /// <summary>
        /// Gets or sets the up direction of the emitter.
        /// </summary>        
        public Vector3 Up
        {
            get { return up; }
            set { up = value; }
        }
        #endregion

        /// <summary>
        /// inicializa sets this and the next Update clears it, so each shot plays its sound once.
        /// </summary>
        bool activaSonido = false;

        /// <summary>
        /// Colision only ever sets this to true, and nothing in this class clears it.
        /// </summary>
        public bool GetDañoJugador { get; set; }

        RigidBody bodyBala;

        //Constructor
        public BalaZombi(int id, Simulation _simu, Vector3F posicion)
        {
            _simulacion = _simu;

            SphereShape geometriaSphere = new SphereShape(0.2f);
            MassFrame geometriaMasa = new MassFrame()
            {
                Mass = 0.5f
            };
            UniformMaterial geometriaMaterial = new UniformMaterial()
            {
                StaticFriction = 0.0f,
                DynamicFriction = 0.0f,
                Restitution = 0.0f
            };
            // AutoUpdateMass is false so the body keeps the explicit 0.5 mass. Locking all three
            // rotations keeps the sphere from spinning, and continuous collision detection keeps a
            // fast shot from passing through thin objects.
            bodyBala = new RigidBody(geometriaSphere, geometriaMasa, geometriaMaterial)
            {
                Name = "BalaZombi",
                Pose = new Pose(posicion),
                AutoUpdateMass = false,
                CanSleep = false,
                CcdEnabled = true,
                LockRotationX = true,
                LockRotationY = true,
                LockRotationZ = true
            };
            // Group 3 is told to ignore groups 2, 3, 8 and 4 in the domain's shared collision
            // filter.
            bodyBala.CollisionObject.CollisionGroup = 3;
            ((ICollisionFilter)_simulacion.CollisionDomain.CollisionDetection.CollisionFilter).Set(3, 2, false);//no colisiona con los zombie
            ((ICollisionFilter)_simulacion.CollisionDomain.CollisionDetection.CollisionFilter).Set(3, 3, false);//no colisiona con si mismo
            ((ICollisionFilter)_simulacion.CollisionDomain.CollisionDetection.CollisionFilter).Set(3, 8, false);//no colisiona con las balas magicas
            ((ICollisionFilter)_simulacion.CollisionDomain.CollisionDetection.CollisionFilter).Set(3, 4, false);//no colisiona con las balas del jugador
            // The body has not been added yet, so the setter finds Enable already false and
            // returns without doing anything.
            Enable = false;
        }


        public void Update(Vector3F velocidadDireccion, GameTime gametime,AudioManager audioManager3D)
        {
            // Physics positions are multiplied by 300 to get audio units, so a body that moved
            // 0.01 since the last Update gives a Velocity of length 3.
            Vector3 posicionActual = (bodyBala.Pose.Position).ToXna() * 300;
            Velocity = posicionActual - antiguaPosicion;

            Position = posicionActual;

            // A zero vector cannot be normalized, so a fixed forward direction is used instead.
            if (Velocity == Vector3.Zero)
            {
                Forward = Vector3.Forward;
            }
            else
                Forward = Vector3.Normalize(Velocity);
            Up = Vector3.Up;



            // The speed is scaled by the frame time. At 60 fps, a direction of (1,0,0) gives a
            // linear velocity of about 80/60 = 1.33 along X.
            bodyBala.LinearVelocity = (velocidadDireccion) * 80 * (float)gametime.ElapsedGameTime.TotalSeconds;
            if (activaSonido)
            {
                activaSonido = false;
                audioManager3D.Play3DSound("disparoMonje", false, this);
            }
            // Kept for the next Update's Velocity difference.
            this.antiguaPosicion = (bodyBala.Pose.Position).ToXna() * 300;

        }
        public bool Enable
        {
            get { return bodyBala.Simulation != null; }
            set
            {
                // The early return keeps the body from being added twice or removed when it is
                // absent.
                if (Enable == value)
                    return;
                if (value)
                    _simulacion.RigidBodies.Add(bodyBala);
                else
                    _simulacion.RigidBodies.Remove(bodyBala);
            }
        }

        /// <summary>
        /// The same body is reused for every shot: each call resets its pose, arms the sound and
        /// adds the body if it is not already present.
        /// </summary>
        public void inicializa(Vector3F posicionZombi, QuaternionF orientacion)
        {
            bodyBala.Pose = new Pose(posicionZombi, orientacion);
            activaSonido = true;
            Enable = true;
        }

        public bool Colision
        {
            get
            {
                // Only the first contact set is examined. Any contact counts as a collision, but
                // the damage flag is set only when that partner is "Jugador".
                ContactSet contactSet = _simulacion.CollisionDomain.GetContacts(bodyBala.CollisionObject).FirstOrDefault();
                if (contactSet != null)
                {
                    CollisionObject colisionO = contactSet.ObjectA == (bodyBala.CollisionObject) ? contactSet.ObjectB : contactSet.ObjectA;
                    RigidBody rigidO = colisionO.GeometricObject as RigidBody;
                    if (rigidO.Name == "Jugador")
                    {
                        GetDañoJugador = true;
                    }
                    return true;
                }
                return false;
            }
        }


        public TriangleMesh GetMesh
        {
            // Builds a new triangle mesh of the sphere shape on every read.
            get { return bodyBala.Shape.GetMesh(0.01f, 1); }
        }

        public Pose GetPose
        {
            get { return bodyBala.Pose; }
        }
    }
}
