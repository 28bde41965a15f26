/*
 * Builds the dirt burst for a zombie coming out of the ground as a parent system with one child,
 * which AñadeTierra reaches as Children[0]. The child shares the parent's Random. Each burst
 * throws particles upward from a small ball, lets gravity pull them down while they spin and grow,
 * and fades them out in the last part of their life.
 */
using System;
using DigitalRune.Particles;
using DigitalRune.Particles.Effectors;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Mathematics.Statistics;

namespace _meldaLor
{
    /// <summary>
    /// Dirt thrown up where a zombie comes out of the ground: brown smoke puffs shot upward in a
    /// cone that fall back under gravity.
    /// </summary>
    public class particulasTierra : ParticleSystem
    {
        public particulasTierra()
        {
            ParticleSystemCollection myParticleSystemCollection = new ParticleSystemCollection();
            myParticleSystemCollection.Add(CreateTierra());
            Children = myParticleSystemCollection;
        }

        public void AñadeTierra()
        {
            // Fifteen per burst with a cap of 60, so four zombies can come out at once.
            Children[0].AddParticles(15);
        }

        private ParticleSystem CreateTierra()
        {
            ParticleSystem ps = new ParticleSystem()
            {
                Name = "Tierra",
                MaxNumberOfParticles = 60,
                Random = Random,
            };

            // Each particle lives between 0.8 and 1.4 s.
            ps.Parameters.AddVarying<float>("Lifetime");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "Lifetime",
                Distribution = new UniformDistributionF(0.8f, 1.4f)
            });

            // Inside a sphere of radius 0.5 around the system pose.
            ps.Parameters.AddVarying<Vector3F>("Position");
            ps.Effectors.Add(new StartPositionEffector
            {
                Parameter = "Position",
                Distribution = new SphereDistribution { InnerRadius = 0, OuterRadius = 0.5f }
            });

            // Upward, at most 0.6 rad off the vertical.
            ps.Parameters.AddVarying<Vector3F>("Direction");
            ps.Effectors.Add(new StartDirectionEffector
            {
                Parameter = "Direction",
                Distribution = new DirectionDistribution { Direction = Vector3F.Up, Deviation = 0.6f }
            });
            ps.Parameters.AddVarying<float>("LinearSpeed");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "LinearSpeed",
                Distribution = new UniformDistributionF(2, 5)
            });
            ps.Effectors.Add(new LinearVelocityEffector());

            // Gravity of 9.81 downward: a particle shot straight up at 5 per second peaks after
            // about 0.51 s, about 1.27 above its start, and is back at that height after about
            // 1.02 s.
            ps.Parameters.AddUniform<Vector3F>("LinearAcceleration").DefaultValue = new Vector3F(0, -9.81f, 0);
            ps.Effectors.Add(new LinearAccelerationEffector());

            ps.Parameters.AddVarying<float>("Angle");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "Angle",
                Distribution = new UniformDistributionF(-ConstantsF.Pi, ConstantsF.Pi)
            });
            // Spin of up to 2 rad per second either way, four times the explosion smoke's, so the
            // clods tumble.
            ps.Parameters.AddVarying<float>("AngularSpeed");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "AngularSpeed",
                Distribution = new UniformDistributionF(-2, 2)
            });
            ps.Effectors.Add(new AngularVelocityEffector());

            // StartSize and EndSize are drawn for each particle, unlike the explosion's uniform
            // sizes, so each puff grows from its own 0.3 to 0.6 up to its own 1 to 1.8.
            ps.Parameters.AddVarying<float>("StartSize");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "StartSize",
                Distribution = new UniformDistributionF(0.3f, 0.6f)
            });
            ps.Parameters.AddVarying<float>("EndSize");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "EndSize",
                Distribution = new UniformDistributionF(1, 1.8f)
            });
            // Size is interpolated between the two by normalized age; with start 0.4 and end 1.6
            // it is 1.0 at half life.
            ps.Parameters.AddVarying<float>("Size");
            ps.Effectors.Add(new SingleLerpEffector
            {
                ValueParameter = "Size",
                StartParameter = "StartSize",
                EndParameter = "EndSize"
            });

            ps.Parameters.AddVarying<float>("Alpha");
            ps.Parameters.AddUniform<float>("TargetAlpha").DefaultValue = 0.8f;
            // With fade-in start and end both 0, particles appear at the full 0.8 at once; fading
            // begins at 60% of the life, at 0.6 s for a 1 s particle, and reaches 0 at the end.
            ps.Effectors.Add(new SingleFadeEffector
            {
                ValueParameter = "Alpha",
                TargetValueParameter = "TargetAlpha",
                FadeInStart = 0,
                FadeInEnd = 0,
                FadeOutStart = 0.6f,
                FadeOutEnd = 1,
            });

            // Color de tierra sobre la textura del humo.
            ps.Parameters.AddUniform<Vector3F>("Color").DefaultValue = new Vector3F(0.45f, 0.33f, 0.2f);
            // Alpha blending with depth sorting, as for the explosion smoke, since the
            // semi-transparent puffs overlap.
            ps.Parameters.AddUniform<string>("Texture").DefaultValue = "Smoke";
            ps.Parameters.AddUniform<string>("BlendState").DefaultValue = "AlphaBlend";
            ps.Parameters.AddUniform<bool>("IsDepthSorted").DefaultValue = true;

            return ps;
        }
    }
}
