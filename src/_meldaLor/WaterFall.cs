/*
 * Builds a particle system where each varying parameter gets a start value from an effector at
 * emission. LinearVelocityEffector then moves every particle by Direction times LinearSpeed, and
 * LinearAccelerationEffector bends that path with the uniform LinearAcceleration. Size and Alpha
 * are driven over each particle's normalized age from uniform start, end and target values. The
 * system is only built and returned here; the caller positions it.
 */
using DigitalRune.Particles;
using DigitalRune.Particles.Effectors;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Mathematics.Statistics;

namespace _meldaLor
{
    /// <summary>
    /// A jet of water that leaves the system origin along its forward axis and falls under
    /// gravity. ChorroAgua places and turns it with the system pose.
    /// </summary>
    public static class WaterFall
    {
        public static ParticleSystem CreateWaterFall()
        {
            var ps = new ParticleSystem
            {
                Name = "WaterFall",
                MaxNumberOfParticles = 200,
            };

            // 100 drops per second living 1.5 s keep about 150 alive, inside the cap of 200.
            ps.Parameters.AddUniform<float>("Lifetime").DefaultValue = 1.5f;
            ps.Effectors.Add(new StreamEmitter { DefaultEmissionRate = 100 });

            ps.Parameters.AddVarying<Vector3F>("Position");
            // Starting inside a sphere of radius 0.1 gives the jet a thin source rather than a
            // single point.
            ps.Effectors.Add(new StartPositionEffector
            {
                Parameter = "Position",
                Distribution = new SphereDistribution { InnerRadius = 0, OuterRadius = 0.1f }
            });

            // Forward in the system's frame, spread by at most 0.15 rad.
            ps.Parameters.AddVarying<Vector3F>("Direction");
            ps.Effectors.Add(new StartDirectionEffector
            {
                Parameter = "Direction",
                Distribution = new DirectionDistribution { Direction = Vector3F.Forward, Deviation = 0.15f }
            });
            // Each drop keeps the speed it drew between 1.5 and 2.5 for its whole life.
            ps.Parameters.AddVarying<float>("LinearSpeed");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "LinearSpeed",
                Distribution = new UniformDistributionF(1.5f, 2.5f)
            });
            ps.Effectors.Add(new LinearVelocityEffector());

            // Gravity is applied per particle here, not by the physics simulation: a drop that
            // lives the full 1.5 s falls about 0.5 × 9.81 × 1.5² ≈ 11 units below its
            // straight-line path.
            ps.Parameters.AddUniform<Vector3F>("LinearAcceleration").DefaultValue = new Vector3F(0, -9.81f, 0);
            ps.Effectors.Add(new LinearAccelerationEffector());

            ps.Parameters.AddVarying<float>("Angle");
            // A random start rotation over the full circle keeps neighboring drops from showing
            // the texture at the same angle.
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "Angle",
                Distribution = new UniformDistributionF(-ConstantsF.Pi, ConstantsF.Pi)
            });

            // The drops spread into spray as they fall.
            ps.Parameters.AddUniform<float>("StartSize").DefaultValue = 0.2f;
            ps.Parameters.AddUniform<float>("EndSize").DefaultValue = 0.7f;
            ps.Parameters.AddVarying<float>("Size");
            // Size goes linearly from 0.2 at birth to 0.7 at death; halfway through its life a
            // drop is 0.45.
            ps.Effectors.Add(new SingleLerpEffector
            {
                ValueParameter = "Size",
                StartParameter = "StartSize",
                EndParameter = "EndSize"
            });

            ps.Parameters.AddVarying<float>("Alpha");
            ps.Parameters.AddUniform<float>("TargetAlpha").DefaultValue = 0.6f;
            // The fade times are fractions of life: with a life of 1.5 s, alpha rises to 0.6 over
            // the first 0.15 s, holds, then falls from 1.05 s to zero at 1.5 s.
            ps.Effectors.Add(new SingleFadeEffector
            {
                ValueParameter = "Alpha",
                TargetValueParameter = "TargetAlpha",
                FadeInStart = 0,
                FadeInEnd = 0.1f,
                FadeOutStart = 0.7f,
                FadeOutEnd = 1,
            });

            ps.Parameters.AddUniform<string>("Texture").DefaultValue = "agua";
            ps.Parameters.AddUniform<string>("BlendState").DefaultValue = "AlphaBlend";
            // These particles are alpha-blended, so they are depth-sorted: farther drops are drawn
            // first and blend behind nearer ones.
            ps.Parameters.AddUniform<bool>("IsDepthSorted").DefaultValue = true;

            return ps;
        }
    }
}
