/*
 * Drives one expanding ring of bomb-explosion particles at a time. LoadContent creates an empty
 * parent particle system and looks up the particle system service from the game's services. It
 * must run before creaExplosionBomba, which builds a fresh child system from
 * paticulaExplosionBomba.create, places the parent two units above the given position, and
 * registers it with the service. Each update call widens the ring with elapsed time until the
 * radius reaches 100. It then unregisters the system, clears the shared
 * DatoGeneralesStaticos.activaExplosionBomba flag and resets the radius for the next blast.
 */
namespace _meldaLor
{
      using System.Collections.Generic;
      using System.Linq;

      using Microsoft.Xna.Framework;
      using Microsoft.Xna.Framework.Audio;
      using Microsoft.Xna.Framework.Content;
      using Microsoft.Xna.Framework.GamerServices;
      using Microsoft.Xna.Framework.Graphics;
      using Microsoft.Xna.Framework.Input;
      using Microsoft.Xna.Framework.Storage;

      using DigitalRune.Physics;
      using DigitalRune.Physics.Specialized;
      using DigitalRune.Particles;
      using DigitalRune.Mathematics;

      using SynapseGaming.LightingSystem.Core;
      using SynapseGaming.LightingSystem.Effects;
      using SynapseGaming.LightingSystem.Rendering;

      using DigitalRune.Mathematics.Algebra;
      using NetworkStateManagement;

        using DigitalRune.Particles.Effectors;
        using DigitalRune.Geometry;
        using DigitalRune.Mathematics.Statistics;
        using _meldaLor;
        using DigitalRune.Linq;

      class ExplosionBomba
      {
          #region Private Fields

          private ParticleSystem _particleSystem;
          private ParticleSystem _explosionBomba;

          /// <summary>
          /// Gets or sets the particle system service.
          /// </summary>
          /// <value>The particle system service.</value>
          protected DigitalRune.Particles.IParticleSystemService ParticleSystemService { get; private set; }
          #endregion
          /// <summary>
          /// Current ring radius in world units; it starts at 1 and goes back to 1 after each blast
          /// so the next one begins small.
          /// </summary>
          private float radio = 1f;

          public ExplosionBomba()
          {

          }

          public void LoadContent(Game game,GraphicsDevice device, ContentManager content)
          {
              _particleSystem = new ParticleSystem();

              ParticleSystemService = (IParticleSystemService)game.Services.GetService(typeof(IParticleSystemService));
          }

          public void creaExplosionBomba(Vector3F posi) {

              _explosionBomba = paticulaExplosionBomba.create();
              // Assigning a new collection replaces any earlier child, so the parent only ever
              // holds the latest explosion.
              _particleSystem.Children = new ParticleSystemCollection
              {
                  _explosionBomba
              };
              // The quarter turn about X changes the plane the spawn circle lies in; the +2 lifts
              // the blast above the given point.
              _particleSystem.Pose = new Pose(new Vector3F(posi.X, posi.Y + 2, posi.Z), Matrix33F.CreateRotationX(ConstantsF.PiOver2 * -1.0f));
              ParticleSystemService.ParticleSystems.Add(_particleSystem);
          }

          public void update(GameTime gameTime)
          {
              // The ring grows by 0.05 units per elapsed millisecond, so from 1 it reaches 100
              // after about 1980 ms (99 / 0.05), whatever the frame rate.
              radio += 0.05f * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
              if (radio < 100) {
              // Equal inner and outer radius spawns new particles on a thin ring rather than a
              // filled disc. _explosionBomba is null before creaExplosionBomba and after cleanup,
              // so update may only run while a blast is active.
              _explosionBomba.Effectors.OfType<StartPositionEffector>().First().Distribution = new CircleDistribution { InnerRadius = radio, OuterRadius = radio };
              }
              else 
              {
                  ParticleSystemService.ParticleSystems.Remove(_particleSystem);
                  DatoGeneralesStaticos.activaExplosionBomba = false;
                  // Detaching and nulling the child lets the next creaExplosionBomba build a fresh
                  // system.
                  _particleSystem.Children.Remove(_explosionBomba);
                  _explosionBomba = null;
                  radio = 1f;
              }
     
          }
      }
}
