/*
 * Spawns barrel-fire effects through DigitalRune's particle system service. LoadContent fetches
 * that service from the game's services and stores it. Each AñadeFuego call then creates a new
 * fire system from ParticulasFuegoBidones, places it at the given point and adds it to the
 * service, which updates it from then on. LoadContent must run before AñadeFuego, which uses the
 * stored service.
 */
using System.Linq;
using DigitalRune.Particles;
using DigitalRune.Particles.Effectors;
using DigitalRune.Particles.Modifiers;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Mathematics.Statistics;
using DigitalRune.Geometry;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using DigitalRune.Mathematics;

namespace _meldaLor
{
    public class fuegoBidones
    {

        #region Properties
        protected IParticleSystemService ParticleSystemService { get; private set; }
         #endregion
        
        #region Private Fields

         private ParticleBatch _particleBatch;

        #endregion


        #region ----- Lifetime management -----
        //--------------------------------------------------------------
        #region Creation & Cleanup

        /// <summary>
        /// Initializes a new instance of the <see cref="fuegoBidones"/> class.
        /// </summary>
        public fuegoBidones()
        {
         
        }


        /// <summary>
        /// Gets the particle system service from the game services.
        /// </summary>
        public void LoadContent(Game game,GraphicsDevice device, ContentManager content)
        {
            ParticleSystemService = (IParticleSystemService)game.Services.GetService(typeof(IParticleSystemService));
        }

        public void AñadeFuego(Vector3F posi)
        {
            DigitalRune.Particles.ParticleSystem fuego = ParticulasFuegoBidones.CreateFuegoBidones();
            // The pose moves the whole system, so each fire's particles appear around posi.
            fuego.Pose = new Pose(posi);

            // Every call adds another system to the service; nothing in this class removes one
            // again.
            ParticleSystemService.ParticleSystems.Add(fuego);
        }

      
        #endregion
        //--------------------------------------------------------------

        #endregion

    }
}
