/*
 * Throws four physics pieces outward from a point and leaves blood splashes where they touch
 * something. Only one burst runs at a time. The constructor builds the pieces and a Sangre, and
 * loadContent must be called before Update so the splashes can draw. añadeNuevaExplosion places
 * the pieces, pushes them apart, adds their bodies to the shared Simulation and shows them. Update
 * then counts down 3000 ms, splashing on contact. When the time runs out, it removes the bodies,
 * hides the pieces and makes the object ready for the next burst.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;
using Microsoft.Xna.Framework.Content;
using DigitalRune.Particles;
using DigitalRune.Physics;
using DigitalRune.Geometry;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Mathematics.Interpolation;
using DigitalRune.Geometry.Shapes;
using DigitalRune.Geometry.Partitioning;
using DigitalRune.Geometry.Meshes;
using DigitalRune.Physics.Constraints.JointLimits;
using DigitalRune.Physics.Constraints;
using DigitalRune.Physics.Joints;
using DigitalRune.Physics.Collisions;
using Microsoft.Xna.Framework.Input;
using DigitalRune.Mathematics.Statistics;
using DigitalRune.Physics.ForceEffects;
using DigitalRune.Collections;

namespace _meldaLor
{
    public class ExplosionZombi
    {
        Simulation _simu;
        parteExplosionZombi _parte1;
        parteExplosionZombi _parte2;
        parteExplosionZombi _parte3;
        parteExplosionZombi _parte4;
        /// <summary>
        /// True from the start of a burst until its timer runs out. While it is true,
        /// añadeNuevaExplosion ignores new requests.
        /// </summary>
        public bool _activa;
        /// <summary>
        /// Milliseconds left in the current burst. It is set back to 3000 when the burst ends, so
        /// each burst lasts the full time.
        /// </summary>
        float time = 3000;

        Sangre sangre;

        /// <summary>
        /// Last position at which piece 1 was seen touching something. A splash fires only when the
        /// contact position differs from it, so a piece lying still splashes once rather than every
        /// frame. It is zeroed at the end of each burst.
        /// </summary>
        DigitalRune.Mathematics.Algebra.Vector3F posicionAntigua1 = new Vector3F();
        DigitalRune.Mathematics.Algebra.Vector3F posicionAntigua2 = new Vector3F();
        DigitalRune.Mathematics.Algebra.Vector3F posicionAntigua3 = new Vector3F();
        DigitalRune.Mathematics.Algebra.Vector3F posicionAntigua4 = new Vector3F();


        /// <summary>
        /// All four pieces share the same settings and differ only in effect and texture. The
        /// Simulation is kept so bodies can be added and removed per burst.
        /// </summary>
        public ExplosionZombi(Simulation simuGame, GraphicsDevice device, SpriteBatch spriteBatch, int identificacion, Vector3 posicionInicio, Vector3 escala, SceneInterface sceneInterface, BillboardResource resource, Effect effect, Effect effect2, Effect effect3, Effect effect4, Texture2D textura, Texture2D textura2, Texture2D textura3, Texture2D textura4)
        {
            sangre = new Sangre();
            _simu = simuGame;
            _parte1 = new parteExplosionZombi(device, spriteBatch, 200, new Vector3(0, 0, 0), new Vector3(0.6f, 0.6f, 0.6f),sceneInterface,resource,effect,textura);
            _parte2 = new parteExplosionZombi(device, spriteBatch, 200, new Vector3(0, 0, 0), new Vector3(0.6f, 0.6f, 0.6f), sceneInterface,resource,effect2,textura2);
            _parte3 = new parteExplosionZombi(device, spriteBatch, 200, new Vector3(0, 0, 0), new Vector3(0.6f, 0.6f, 0.6f), sceneInterface,resource,effect3,textura3);
            _parte4 = new parteExplosionZombi(device, spriteBatch, 200, new Vector3(0, 0, 0), new Vector3(0.6f, 0.6f, 0.6f), sceneInterface, resource, effect4,textura4);
        }

        public void loadContent(Game game, GraphicsDevice device, ContentManager content)
        {
            //Carga sangre
            sangre.LoadContent(game, device, content);
        }

        public void añadeNuevaExplosion(Vector3F posicion, QuaternionF orientacion)
        {
            if (_activa == false)
            {
                _activa = true;


                // All four pieces start 1.8 units above the given position, with the velocities
                // left from the last burst cleared.
                _parte1.GetRigidBody.Pose = new Pose(new Vector3F(posicion.X, posicion.Y + 1.8f, posicion.Z));
                _parte1.GetRigidBody.LinearVelocity = _parte1.GetRigidBody.AngularVelocity = Vector3F.Zero;
                // Piece 1 is pushed along local (1, 0.5, 0), turned by the given orientation. With
                // identity orientation the impulse is (2000, 1000, 0). The four pieces cover the
                // four combinations of ±X and ±0.5Y, so they fly apart in an X pattern.
                Vector3F dir = Vector3F.Zero;
                dir.X += 1;
                dir.Y += 0.5f;
                dir = orientacion.Rotate(dir);

                _parte1.GetRigidBody.ApplyLinearImpulse(dir * 2000);


                _parte2.GetRigidBody.Pose = new Pose(new Vector3F(posicion.X, posicion.Y + 1.8f, posicion.Z));
                _parte2.GetRigidBody.LinearVelocity = _parte2.GetRigidBody.AngularVelocity = Vector3F.Zero;
                dir = Vector3F.Zero;
                dir.X -= 1;
                dir.Y += 0.5f;
                dir = orientacion.Rotate(dir);

                _parte2.GetRigidBody.ApplyLinearImpulse(dir * 2000);

                _parte3.GetRigidBody.Pose = new Pose(new Vector3F(posicion.X, posicion.Y + 1.8f, posicion.Z));
                _parte3.GetRigidBody.LinearVelocity = _parte3.GetRigidBody.AngularVelocity = Vector3F.Zero;
                dir = Vector3F.Zero;
                dir.X += 1;
                dir.Y -= 0.5f;
                dir = orientacion.Rotate(dir);

                _parte3.GetRigidBody.ApplyLinearImpulse(dir * 2000);

                _parte4.GetRigidBody.Pose = new Pose(new Vector3F(posicion.X, posicion.Y + 1.8f, posicion.Z));
                _parte4.GetRigidBody.LinearVelocity = _parte4.GetRigidBody.AngularVelocity = Vector3F.Zero;
                dir = Vector3F.Zero;
                dir.X -= 1;
                dir.Y -= 0.5f;
                dir = orientacion.Rotate(dir);

                _parte4.GetRigidBody.ApplyLinearImpulse(dir * 2000);


                // Bodies join the simulation only after their pose, velocities and impulse are
                // set, so they enter already placed and moving.
                _simu.RigidBodies.Add(_parte1.GetRigidBody);
                _parte1.Visible();

                _simu.RigidBodies.Add(_parte2.GetRigidBody);
                _parte2.Visible();

                _simu.RigidBodies.Add(_parte3.GetRigidBody);
                _parte3.Visible();

                _simu.RigidBodies.Add(_parte4.GetRigidBody);
                _parte4.Visible();

            }

        }

        public void Update(ISceneState sceneState, GameTime gameTime)
        {
            if (_activa)
            {
                // Counts down by frame time. At about 16.7 ms per frame, 3000 ms lasts roughly 180
                // frames.
                time -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;


                // Each piece is checked on its own. A splash is drawn at its position when it has
                // a contact and has moved since its last contact.
                if (_simu.CollisionDomain.HasContact(_parte1.GetRigidBody.CollisionObject))
                {
                    if (posicionAntigua1 != _parte1.GetRigidBody.Pose.Position)
                    {
                        sangre.salpica(_parte1.GetRigidBody.Pose.Position);
                    }
                    posicionAntigua1 = _parte1.GetRigidBody.Pose.Position;
                }
                if (_simu.CollisionDomain.HasContact(_parte2.GetRigidBody.CollisionObject))
                {
                    if (posicionAntigua2 != _parte2.GetRigidBody.Pose.Position)
                    {
                        sangre.salpica(_parte2.GetRigidBody.Pose.Position);
                    }
                    posicionAntigua2 = _parte2.GetRigidBody.Pose.Position;
                }
                if (_simu.CollisionDomain.HasContact(_parte3.GetRigidBody.CollisionObject))
                {
                    if (posicionAntigua3 != _parte3.GetRigidBody.Pose.Position)
                    {
                        sangre.salpica(_parte3.GetRigidBody.Pose.Position);
                    }
                    posicionAntigua3 = _parte3.GetRigidBody.Pose.Position;
                }
                if (_simu.CollisionDomain.HasContact(_parte4.GetRigidBody.CollisionObject))
                {
                    if (posicionAntigua4 != _parte4.GetRigidBody.Pose.Position)
                    {
                        sangre.salpica(_parte4.GetRigidBody.Pose.Position);
                    }
                    posicionAntigua4 = _parte4.GetRigidBody.Pose.Position;
                }


                // The timer is reset before anything else, and the bodies are removed so they stop
                // simulating while hidden. The stored contact positions go back to zero so the
                // next burst's first contact splashes, unless it lands exactly at the origin.
                if (time < 0)
                {
                    time = 3000;
                    _activa = false;
                    _simu.RigidBodies.Remove(_parte1.GetRigidBody);
                    _parte1.NoVisible();

                    _simu.RigidBodies.Remove(_parte2.GetRigidBody);
                    _parte2.NoVisible();

                    _simu.RigidBodies.Remove(_parte3.GetRigidBody);
                    _parte3.NoVisible();

                    _simu.RigidBodies.Remove(_parte4.GetRigidBody);
                    _parte4.NoVisible();
                    posicionAntigua1 = posicionAntigua2 = posicionAntigua3 = posicionAntigua4 = Vector3F.Zero;
                }
                else
                {



                    // Pieces update only while the burst is still running. On the frame it ends,
                    // they are removed instead.
                    _parte1.Update(sceneState, gameTime);
                    _parte2.Update(sceneState, gameTime);
                    _parte3.Update(sceneState, gameTime);
                    _parte4.Update(sceneState, gameTime);
                }
               
            }
        }

    }
}
