/*
 * A throwable grenade made of a physics box, a billboard animation drawn at its position, and a 3D
 * audio emitter. LanzaGranada does nothing while a grenade is active; otherwise it places the box
 * above the given position with a starting velocity, adds it to the simulation and starts a 3000
 * ms fuse. Each Update moves the billboard and the audio data with the body and counts the fuse
 * down. When the fuse runs out or the body falls below -15.8 in Y, the body is removed, the
 * animation hidden, ExplosionGranada raised and an explosion added at the last position.
 * loadContent passes content loading on to the explosion effect.
 */
using DigitalRune.Geometry;
using DigitalRune.Geometry.Collisions;
using DigitalRune.Geometry.Meshes;
using DigitalRune.Geometry.Shapes;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Physics;
using DigitalRune.Physics.Materials;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Rendering;
using Microsoft.Xna;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics.PackedVector;
using System;
using DigitalRune.Library.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Xml.Serialization;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;

namespace _meldaLor
{
    public class Granada : IAudioEmitter
    {
        #region IAudioEmitter Members
        Vector3 position3DSound = Vector3.Zero;

        /// <summary>
        /// True from a throw until the fuse or the fall ends it.
        /// </summary>
        public bool GetActiva
        {
            get {
                return _granadaActiva;
            }
        }

        Shape granadaShape;
        RigidBody _rigidBodyGranada;
        bool _granadaActiva;
        bool explosionGranadaActiva;

        /// <summary>
        /// Update sets this to true on detonation, and this class never clears it.
        /// </summary>
        public bool ExplosionGranada
        {
            get {
                return explosionGranadaActiva;
            }
            set {
                explosionGranadaActiva = value;
            }
        }

        public Vector3F GetPosition
        {
            get {
                return _rigidBodyGranada.Pose.Position;
            }
        }

        /// <summary>
        /// Holds the scaled position (physics position times 300), which Update also uses to derive
        /// Velocity.
        /// </summary>
        public Vector3 Position
        {
            get { return position3DSound; }
            set { position3DSound = value; }
        }

        Vector3 forward;
        public Vector3 Forward
        {
            get { return forward; }
            set { forward = value; }
        }

        Vector3 up;
        public Vector3 Up
        {
            get { return up; }
            set { up = value; }
        }

        Vector3 velocity;
        public Vector3 Velocity
        {
            get { return velocity; }
            protected set { velocity = value; }
        }

        AnimacionBillboard animacionGranada;

        Simulation _simulacion;
        /// <summary>
        /// The remaining fuse in milliseconds.
        /// </summary>
        public float tiempo;
        Explosiones explosion;

        public Granada(GraphicsDevice device, SpriteBatch spriteBatch, Simulation _simu, int identificacion, Vector3 posicionInicio, Vector3 escala,
            SceneInterface sceneInterface, BillboardResource resource, Effect effect, Texture2D textura)
        {
            explosionGranadaActiva = false;
            explosion = new Explosiones();
            _granadaActiva = false;
            granadaShape = new BoxShape(0.5f, 0.5f, 0.5f);

            animacionGranada = new AnimacionBillboard(200, sceneInterface, device, resource, effect, textura, spriteBatch, posicionInicio, new Vector3(0.35f, 0.35f, 0.35f));
            animacionGranada.Visible = false;

            _simulacion = _simu;
            UniformMaterial material=new UniformMaterial(){
                DynamicFriction = 0.9f,
                StaticFriction = 0.9f,
                Restitution = 0f
            };
            // Starts at the origin outside the simulation, and is added only when thrown.
            _rigidBodyGranada = new RigidBody(granadaShape, new MassFrame(), material )
            {
                Pose = new Pose(new Vector3F(0, 0, 0)),
                CcdEnabled = true,
                Name = "Granada"
            };
            _rigidBodyGranada.CollisionObject.CollisionGroup = 2;
        }

        public void loadContent(Microsoft.Xna.Framework.Game game, GraphicsDevice device, ContentManager content)
        {
            explosion.LoadContent(game, device, content);
        }

        public void LanzaGranada(Vector3F direccion, Vector3F posicion, float fuerza, SoundBank soundBank)
        {
            if (!(_granadaActiva))
            {
                // The grenade spawns 2.8 units above the given position, so a thrower at Y=1
                // releases it at Y=3.8.
                _rigidBodyGranada.Pose = new Pose(new Vector3F(posicion.X, posicion.Y + 2.8f, posicion.Z));
                // The initial velocity is direction times force, so a unit direction with a force
                // of 20 gives a speed of 20.
                _rigidBodyGranada.LinearVelocity = direccion * fuerza;
                _simulacion.RigidBodies.Add(_rigidBodyGranada);
                _granadaActiva = true;
                animacionGranada.Visible = true;
                tiempo = 3000f;
            }
        }

        public void Update(ISceneState sceneState, GameTime gameTime)
        {
            if (_granadaActiva)
            {
                animacionGranada.actualizaTextura(); 
                Vector3 posicionActual = (_rigidBodyGranada.Pose.Position).ToXna() * 300;
                animacionGranada.Update(sceneState, gameTime, _rigidBodyGranada.Pose.Position.ToXna());
                // Position still holds the previous frame's scaled value here, so the difference
                // is the displacement over one frame.
                Velocity = posicionActual - Position;
                Position = _rigidBodyGranada.Pose.Position.ToXna() * 300;

                if (Velocity == Vector3.Zero)
                {
                    Forward = Vector3.Forward;
                }
                else
                {
                    Forward = Vector3.Normalize(Velocity);
                }
                Up = Vector3.Up;

                tiempo -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                // Either condition ends the flight. With 16 ms frames, the 3000 ms fuse runs out
                // after about 188 frames.
                if (tiempo < 0||_rigidBodyGranada.Pose.Position.Y<-15.8f)
                { 
                    tiempo = 0;
                    _simulacion.RigidBodies.Remove(_rigidBodyGranada);
                    animacionGranada.Visible = false;
                    _granadaActiva = false;
                    explosionGranadaActiva = true;
                    // The pose is still read after removal, so the explosion is placed where the
                    // grenade stopped.
                    explosion.AñadeExplosion(_rigidBodyGranada.Pose.Position);
                }
            }
        }
    }
    #endregion
}
