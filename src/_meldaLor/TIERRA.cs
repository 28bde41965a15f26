/*
 * Wraps a particulasTierra particle system. LoadContent creates it and registers it with the
 * game's IParticleSystemService, and Añade moves the system to a given pose and calls its
 * AñadeTierra. Añade needs LoadContent to have run first, because _tierra is only created there.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using DigitalRune.Particles;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Geometry;
using DigitalRune.Rendering;
using Microsoft.Xna.Framework.Storage;
using SynapseGaming.LightingSystem.Core;
using DigitalRune.Library.Graphics;

namespace _meldaLor
{
    public class Tierra
    {
        particulasTierra _tierra;
        ParticleBatch _particleBatch;

        /// <summary>
        /// Gets or sets the particle system service for this sample. 
        /// </summary>
        /// <value>
        /// The particle system service for this sample.
        /// </value>
        protected IParticleSystemService ParticleSystemService
        { get; private set; }

        public Tierra()
        {
        }

        public void LoadContent(Microsoft.Xna.Framework.Game game, GraphicsDevice device, ContentManager content)
        {
            _tierra = new particulasTierra();
            // The cast relies on an IParticleSystemService being registered among the game's
            // services.
            ParticleSystemService = (IParticleSystemService)game.Services.GetService(typeof(IParticleSystemService));
            ParticleSystemService.ParticleSystems.Add(_tierra);
        }

        public void Draw(GameTime gameTime, GraphicsDevice device, Matrix vista, Matrix projeccion)
        {
            
        }

        /// <summary>
        /// Each call repositions the one shared system before adding particles.
        /// </summary>
        public void Añade(Vector3F posi)
        {
            _tierra.Pose = new Pose(posi);
            _tierra.AñadeTierra();
        }
    }

}
