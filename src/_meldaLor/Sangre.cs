/*
 * Owns three blood-splash particle systems (plain, explosion and shotgun) and registers them with
 * the game's particle system service in LoadContent. Each salpica method moves the matching system
 * to the given point and makes it emit blood, so LoadContent must run first.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DigitalRune.Particles;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Geometry;

namespace _meldaLor
{
    public class Sangre
    {
        particulasSangre _sangre;
        ParticulasSangreExplosion _sangreExplosion;
        ParticulasSangreEscopeta _sangreEscopeta;
        ParticleBatch _particleBatch;

        /// <summary>
        /// Read from game.Services, so a particle system service must be registered before
        /// LoadContent is called.
        /// </summary>
        protected IParticleSystemService ParticleSystemService { get; private set; }


        TimeSpan _timeUntilSangre = TimeSpan.Zero;

        public Sangre()
        {

        }

        public void LoadContent(Game game, GraphicsDevice device, Microsoft.Xna.Framework.Content.ContentManager content)
        {
            _sangre = new particulasSangre();
            _sangreExplosion = new ParticulasSangreExplosion();
            _sangreEscopeta = new ParticulasSangreEscopeta();
            ParticleSystemService = (IParticleSystemService)game.Services.GetService(typeof(IParticleSystemService));
            ParticleSystemService.ParticleSystems.Add(_sangre);
            ParticleSystemService.ParticleSystems.Add(_sangreExplosion);
            ParticleSystemService.ParticleSystems.Add(_sangreEscopeta);
        }


        /// <summary>
        /// Does nothing: the blood systems belong to the particle service and are not drawn here.
        /// </summary>
        public void Draw(GameTime gameTime, GraphicsDevice device, Matrix vista, Matrix projeccion)
        {


        }


        public void salpica(Vector3F posi)
        {
            // Each kind has a single system, so every splash rewrites that system's Pose before
            // emitting.
            _sangre.Pose = new Pose(posi);
            _sangre.AñadeSangre();
        }

        public void salpicaExplosion(Vector3F posi)
        {
            _sangreExplosion.Pose = new Pose(posi);
            _sangreExplosion.AñadeSangre();
        }

        public void salpicaEscopeta(Vector3F posi)
        {
            _sangreEscopeta.Pose = new Pose(posi);
            _sangreEscopeta.AñadeSangre();
        }

    }
}
