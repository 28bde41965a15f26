using DigitalRune.Collections;
using DigitalRune.Particles;
using DigitalRune.Particles.Effectors;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Mathematics.Statistics;

namespace _meldaLor
{
    // Segunda mitad de Impactos: el efecto que sale en el punto donde se desbloquea un arma especial.
    public partial class Impactos
    {
        /// <summary>
        /// Each Obtain gives a fresh burst (a pool with nothing recycled creates one per call).
        /// </summary>
        public ResourcePool<ParticleSystem> ParticulasArmamentoExpecial = new ResourcePool<ParticleSystem>(CreaEfectoArmamentoExpecial, null, null);

        /// <summary>
        /// A column of sparks that rises from the point for 3 s (90 particles at 30 per second)
        /// and then dies out.
        /// </summary>
        private static ParticleSystem CreaEfectoArmamentoExpecial()
        {
            var ps = new ParticleSystem
            {
                Name = "ArmamentoExpecial",
                MaxNumberOfParticles = 60,
            };

            ps.Parameters.AddUniform<float>("Lifetime").DefaultValue = 2;
            ps.Effectors.Add(new StreamEmitter { DefaultEmissionRate = 30, EmissionLimit = 90 });

            ps.Parameters.AddVarying<Vector3F>("Position");
            ps.Effectors.Add(new StartPositionEffector
            {
                Parameter = "Position",
                Distribution = new SphereDistribution { InnerRadius = 0, OuterRadius = 0.5f }
            });

            ps.Parameters.AddUniform<Vector3F>("Direction").DefaultValue = Vector3F.Up;
            ps.Parameters.AddVarying<float>("LinearSpeed");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "LinearSpeed",
                Distribution = new UniformDistributionF(1, 3)
            });
            ps.Effectors.Add(new LinearVelocityEffector());

            ps.Parameters.AddVarying<float>("Angle");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "Angle",
                Distribution = new UniformDistributionF(-ConstantsF.Pi, ConstantsF.Pi)
            });

            ps.Parameters.AddUniform<float>("Size").DefaultValue = 0.6f;
            ps.Parameters.AddVarying<float>("Alpha");
            ps.Effectors.Add(new SingleFadeEffector
            {
                ValueParameter = "Alpha",
                FadeInStart = 0,
                FadeInEnd = 0.1f,
                FadeOutStart = 0.5f,
                FadeOutEnd = 1,
            });

            ps.Parameters.AddUniform<Vector3F>("Color").DefaultValue = new Vector3F(1, 0.85f, 0.4f);
            ps.Parameters.AddUniform<string>("Texture").DefaultValue = "Fire";
            ps.Parameters.AddUniform<string>("BlendState").DefaultValue = "Additive";

            return ps;
        }
    }
}
