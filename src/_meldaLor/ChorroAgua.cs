/*
 * Sets up a waterfall particle effect. LoadContent looks up the particle system service in the
 * game's services, builds the system with WaterFall.CreateWaterFall, places it at a fixed position
 * turned about the Y axis, and registers it with the service.
 */
using DigitalRune.Geometry;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Particles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Vector3 = Microsoft.Xna.Framework.Vector3;

namespace _meldaLor
{
    class ChorroAgua         
    {
        private ParticleSystem _particleSystem;

        /// <summary>
        /// Gets the particle system service.
        /// </summary>
        /// <value>The particle system service.</value>
        protected IParticleSystemService ParticleSystemService { get; private set; }


        public ChorroAgua()
        {


        }
        /// <summary>
        /// Loads graphical content.
        /// </summary>
        public void LoadContent(Game game,GraphicsDevice device,ContentManager content)
        {
         
            // LoadContent must run after an IParticleSystemService has been added to the game's
            // services, because the cast result is used with no check.
            ParticleSystemService = (IParticleSystemService)game.Services.GetService(typeof(IParticleSystemService));
            
            _particleSystem = WaterFall.CreateWaterFall();
            _particleSystem.Pose = new Pose(new Vector3F(-5.7f,-9.5f, 4.31f), Matrix33F.CreateRotationY(ConstantesRender.GetPI));
            ParticleSystemService.ParticleSystems.Add(_particleSystem);

        }

        public void Draw(GameTime gameTime, GraphicsDevice device, Matrix vista, Matrix projeccion)
        {

           
        }

    }
}
