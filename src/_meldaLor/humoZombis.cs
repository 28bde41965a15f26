/*
 * Manages a monk smoke system and a radioactive smoke system, both registered with the particle
 * service in LoadContent, plus an optional bullet effect built from a mesh. updateHumo watches the
 * radioactive smoke's child systems and reports once when a cloud that had particles has emptied.
 * The bullet effect needs its calls in order: IniciaMeshBala creates it, AñadeEfectoBala registers
 * it, ActualizaEfectoBala moves it, and QuitaEfectoBala resets and unregisters it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DigitalRune.Particles;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Geometry;
using DigitalRune.Geometry.Collisions;
using DigitalRune.Geometry.Meshes;


namespace _meldaLor
{
    public class humoZombis
    {
        /// <summary>
        /// Set by updateHumo when it sees smoke particles, and stays true until the smoke has fully
        /// cleared.
        /// </summary>
        public Boolean activo = false;

        particulasHumoMonje _humoMonje;
        ParticulasHumoRadiactivo _humoRadiactivo;
        ParticleSystem efectoDisparoMonje;
        ParticleBatch _particleBatch;

        protected IParticleSystemService ParticleSystemService { get; private set; }

        public void LoadContent(Game game, GraphicsDevice device, Microsoft.Xna.Framework.Content.ContentManager content)
        {
            _humoRadiactivo = new ParticulasHumoRadiactivo();
            _humoMonje = new particulasHumoMonje();
            ParticleSystemService = (IParticleSystemService)game.Services.GetService(typeof(IParticleSystemService));
            ParticleSystemService.ParticleSystems.Add(_humoMonje);
            ParticleSystemService.ParticleSystems.Add(_humoRadiactivo);
        }


        public void Draw(GameTime gameTime, GraphicsDevice device, Matrix vista, Matrix projeccion)
        {


        }

        /// <summary>
        /// Returns true only on the call where activo is set and no enabled child has particles
        /// left. That call also removes the smoke and clears activo, so each cloud reports once.
        /// </summary>
        public Boolean updateHumo()
        {
             foreach (ParticleSystem particleSystem in this._humoRadiactivo.Children)
             {
                 if (particleSystem.Enabled)
                 {
                     if (particleSystem.NumberOfActiveParticles > 0)
                     {
                         activo = true;
                         // This class sets this flag here but never clears it.
                         DatoGeneralesStaticos.radioactividadActiva = true;
                     }
                     // Checks all children, not only the current one, so the cloud is not over
                     // while any enabled child still has particles.
                     if (activo && !this._humoRadiactivo.Children.Any(hijo => hijo.Enabled && hijo.NumberOfActiveParticles > 0))
                     {
                         activo = false;
                         quitaHumo();
                         return true;                        
                     }
                 }
             }

             return false;
        }

        public void IniciaMeshBala(TriangleMesh mesh){

            efectoDisparoMonje = ParticulasDisparoMonje.Create(mesh);
        }

        public void AñadeEfectoBala(Pose pose)
        {
            efectoDisparoMonje.Pose = pose;
            // The local frame makes the emitted particles move with the Pose that
            // ActualizaEfectoBala keeps updating.
            efectoDisparoMonje.ReferenceFrame = ParticleReferenceFrame.Local;
            ParticleSystemService.ParticleSystems.Add(efectoDisparoMonje);

        }

        public void QuitaEfectoBala()
        {
            // Reset clears the existing particles, so a later AñadeEfectoBala starts empty.
            efectoDisparoMonje.Reset();
            ParticleSystemService.ParticleSystems.Remove(efectoDisparoMonje);
        }

        public void ActualizaEfectoBala(Pose pose)
        {

            efectoDisparoMonje.Pose = pose;
        }
        
        public void Añade(Vector3F posi)
        {            
            _humoMonje.Pose = new Pose(posi);
            _humoMonje.AñadeHumoMonje();
        }

        public void AñadeHumoRadiactivo(Vector3F posi)
        {
            // Unlike Añade, this passes the position to the system itself instead of writing it to
            // Pose.
            _humoRadiactivo.AñadeHumoRadiactivo(posi);
        }

        public void quitaHumo()
        {
            _humoRadiactivo.QuitaHumo();
        }


    }
}
