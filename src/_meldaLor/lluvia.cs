/*
 * Creates a rain particle system with Rain.Create and registers it with the game's
 * IParticleSystemService. Each Update moves it to the camera position. LoadContent must run before
 * Update, which uses the system it creates. Draw does no drawing.
 */
using DigitalRune.Geometry;
using DigitalRune.Particles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


namespace _meldaLor
{
    public class lluvia
    {
        // To add particle systems to the scene.
        protected IParticleSystemService ParticleSystemService { get; private set; }
        private ParticleSystem _particleSystem;
        private ParticleBatch _particleBatch;

        public lluvia()
        {
        }

        public void LoadContent(Game game, GraphicsDevice device, ContentManager content)
        {
            ParticleSystemService = (IParticleSystemService)game.Services.GetService(typeof(IParticleSystemService));
            _particleSystem = Rain.Create();
            ParticleSystemService.ParticleSystems.Add(_particleSystem);
        }

        public void Update(GameTime gameTime,Pose posicionCamara)
        {           
            // Only the camera's position is copied; its orientation is dropped, so the rain stays
            // upright wherever the camera turns.
            _particleSystem.Pose = new Pose(posicionCamara.Position);
        }

        public void Draw(GameTime gameTime, GraphicsDevice device, Matrix vista, Matrix projeccion)
        {            
        }
    }
}
