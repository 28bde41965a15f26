using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using DigitalRune.Collections;
using DigitalRune.Geometry;
using DigitalRune.Mathematics;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Particles;



namespace _meldaLor
{
   // esta clse va a controlar los impactos y las impresiones de los circulos de munición q impacta a los enemigos

     public partial class Impactos
    {
         private ParticleBatch _particleBatch;
        public DigitalRune.Particles.ParticleSystem _decals;
   


            /// <summary>
        /// Gets the particle service.
        /// </summary>
        /// <value>The particle service.</value>
        protected DigitalRune.Particles.IParticleSystemService ParticleSystemService { get; private set; }

        public Impactos()
        {
		}

        public void LoadContent(Game game,GraphicsDevice device,ContentManager content)
        {
            // 4048 is the capacity passed to the batch.
            _particleBatch = new ParticleBatch(device, content, 4048);
            _decals = Decals.Create();
            // IParticleSystemService must already be registered in the game services. If it is
            // not, the Add below throws.
            this.ParticleSystemService = (DigitalRune.Particles.IParticleSystemService)game.Services.GetService(typeof(DigitalRune.Particles.IParticleSystemService));
            // Once registered with the service, the decals are included in Draw's loop.
            ParticleSystemService.ParticleSystems.Add(_decals);
       
      
        }

        public void Draw(GameTime gameTime,GraphicsDevice device ,Matrix vista,Matrix projeccion)
        {

            // Draw particles

            device.DepthStencilState = DepthStencilState.Default;
            device.RasterizerState = RasterizerState.CullCounterClockwise;
            device.BlendState = BlendState.Opaque;
            // Hacemos este SAmpler, anisotropic, para que siempre se vean los decals en la pared, sea donde sea nos colocemos.
            device.SamplerStates[0] = SamplerState.AnisotropicWrap;


            _particleBatch.Begin(vista, projeccion);
            // This draws every system registered with the service, not only the decals. That
            // includes the bursts added by creaEfectoArmamento.
            foreach (var particleSystem in ParticleSystemService.ParticleSystems)
            {
                // Draw blended particles.
                // The alpha render state can be used to modify the particle alphas:
                //   BlendState.Opaque  Particles are black.
                //   BlendState.Additive  Particles are drawn with standard blend mode.
                //   BlendState.AlphaBlend  Particles are drawn with additive blend mode.
                _particleBatch.Draw(particleSystem, true);
               
            }
            _particleBatch.End();
        }

        public void creaEfectoArmamento(Vector3F posicion){
            // Each effect is a separate system from ParticulasArmamentoExpecial. It is placed at
            // the hit position and then registered so Draw renders it.
            ParticleSystem burst = this.ParticulasArmamentoExpecial.Obtain();
            burst.Pose = new Pose(posicion);
            this.ParticleSystemService.ParticleSystems.Add(burst);
        }
    }
}
