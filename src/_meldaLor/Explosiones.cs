/*
 * Wraps a single particulasExplosion particle system registered with the game's
 * IParticleSystemService. LoadContent must run before AñadeExplosion. Each call moves that one
 * shared system to the new position and fires it, so effects are not stacked per call. Draw does
 * nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;
using Microsoft.Xna.Framework.Content;
using DigitalRune.Particles;
using DigitalRune.Physics;
using DigitalRune.Geometry;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Mathematics.Interpolation;

namespace _meldaLor
{
    class Explosiones
    {
        particulasExplosion _explosion;
        ParticleBatch _particleBatch;

        protected IParticleSystemService ParticleSystemService { get; private set; }

        public Explosiones()
        {

        }

        public void LoadContent(Game game, GraphicsDevice device, ContentManager content)
        {
            
            //Explota
            _explosion = new particulasExplosion();
            // GetService returns null when no particle system service is registered, and the Add
            // on the next line would then throw.
            ParticleSystemService = (IParticleSystemService)game.Services.GetService(typeof(IParticleSystemService));//system manager para particulas
            ParticleSystemService.ParticleSystems.Add(_explosion);

        }

        public void Draw(GameTime gameTime, GraphicsDevice device, Matrix vista, Matrix projeccion)
        {
          
        }

        public void AñadeExplosion(DigitalRune.Mathematics.Algebra.Vector3F posi)
        {
            // Moving the pose before Explode makes the new particles start at the requested
            // position.
            _explosion.Pose = new Pose(posi);
            _explosion.Explode();
        }

    }
}
