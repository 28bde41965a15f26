using System;
using System.Linq;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Particles;
using _meldaLor;
using Xunit;

namespace ZSurvivals.Tests
{
    public class ParticlesTests
    {
        [Fact]
        public void RadioactiveCloudRisesThenEndsUnderTheService()
        {
            var service = new ParticleSystemManager();
            var cloud = new ParticulasHumoRadiactivo();
            service.ParticleSystems.Add(cloud);
            cloud.AñadeHumoRadiactivo(new Vector3F(1, 0, 2));
            ParticleSystem smoke = cloud.Children.Single();

            int peak = 0, steps = 0;
            while (steps < 2500 && (peak == 0 || smoke.NumberOfActiveParticles > 0))
            {
                service.Update(TimeSpan.FromSeconds(0.1));
                peak = Math.Max(peak, smoke.NumberOfActiveParticles);
                steps++;
            }

            // 5 per second up to the cap of 10 (the rest are dropped); the count first falls to 0
            // only after the 1000th emission (200 s), within the 10 s lifetime of the last ones.
            Assert.Equal(10, peak);
            Assert.Equal(0, smoke.NumberOfActiveParticles);
            Assert.InRange(steps * 0.1, 200, 211);
        }
    }
}
