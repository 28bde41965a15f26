/*
 * The parent ParticleSystem has a single child that holds the spray, and AñadeSangre puts bursts
 * of six particles into that child. The particles start at the child's local origin and fly out in
 * random directions at 3 to 7, slowed by damping. They spin slowly, grow from 1–2 to 3–6, and fade
 * from 0.55 during the second half of their 0.5 s life. They are drawn with the "sangre" texture
 * and alpha blending.
 */
using System;
using DigitalRune.Particles;
using DigitalRune.Particles.Effectors;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Mathematics.Statistics;

namespace _meldaLor
{
    /// <summary>
    /// Blood spray of the shotgun-like weapons: more and faster particles than particulasSangre,
    /// fewer than ParticulasSangreExplosion.
    /// </summary>
    public class ParticulasSangreEscopeta : ParticleSystem
    {
        public ParticulasSangreEscopeta()
        {
            // The child is stored at Children[0], the only index AñadeSangre uses.
            ParticleSystemCollection myParticleSystemCollection = new ParticleSystemCollection();
            myParticleSystemCollection.Add(CreateSangre());
            Children = myParticleSystemCollection;
        }

        /// <summary>
        /// Only the child receives particles; the parent has no emitter or parameters of its own.
        /// </summary>
        public void AñadeSangre()
        {
            // Six per shot with a cap of 15, so two shots fit within the 0.5 s lifetime.
            Children[0].AddParticles(6);
        }

        private ParticleSystem CreateSangre()
        {
            // The child takes the parent's Random, so both draw from the same generator.
            ParticleSystem ps = new ParticleSystem()
            {
                Name = "SangreEscopeta",
                MaxNumberOfParticles = 15,
                Random = Random,
            };

            ps.Parameters.AddUniform<float>("Lifetime").DefaultValue = 0.5f;

            // Particles start at local zero; the system pose places them at the hit.
            ps.Parameters.AddVarying<Vector3F>("Position");
            // A fixed DefaultValue instead of a distribution means every particle starts exactly
            // at zero.
            ps.Effectors.Add(new StartPositionEffector
            {
                Parameter = "Position",
                DefaultValue = Vector3F.Zero
            });

            ps.Parameters.AddVarying<Vector3F>("Direction");
            ps.Effectors.Add(new StartDirectionEffector
            {
                Parameter = "Direction",
                Distribution = new SphereDistribution { InnerRadius = 1, OuterRadius = 1 }
            });
            // Speeds from 3 to 7, against 0.2 to 0.6 for the monk glow, which is what makes this a
            // fast burst.
            ps.Parameters.AddVarying<float>("LinearSpeed");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "LinearSpeed",
                Distribution = new UniformDistributionF(3, 7)
            });
            ps.Effectors.Add(new LinearVelocityEffector
            {
                PositionParameter = "Position",
                DirectionParameter = "Direction",
                SpeedParameter = "LinearSpeed"
            });

            // Damping of 6 acts on LinearSpeed, so the burst slows soon after it leaves the hit
            // point.
            ps.Parameters.AddUniform<float>("Damping").DefaultValue = 6;
            ps.Effectors.Add(new SingleDampingEffector
            {
                ValueParameter = "LinearSpeed",
                DampingParameter = "Damping"
            });

            ps.Parameters.AddVarying<float>("Angle");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "Angle",
                Distribution = new UniformDistributionF(-ConstantsF.Pi, ConstantsF.Pi)
            });
            ps.Parameters.AddVarying<float>("AngularSpeed");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "AngularSpeed",
                Distribution = new UniformDistributionF(-1, 1)
            });
            // A random speed from -1 to 1 turns each particle slowly in either direction.
            ps.Effectors.Add(new AngularVelocityEffector
            {
                AngleParameter = "Angle",
                SpeedParameter = "AngularSpeed"
            });

            // Grows from 1 to 2 up to 3 to 6 over its life.
            ps.Parameters.AddVarying<float>("StartSize");
            // Start and end sizes are per-particle values drawn once at birth, so particles in the
            // same burst grow differently.
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "StartSize",
                Distribution = new UniformDistributionF(1, 2)
            });
            ps.Parameters.AddVarying<float>("EndSize");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "EndSize",
                Distribution = new UniformDistributionF(3, 6)
            });
            ps.Parameters.AddVarying<float>("Size");
            // NormalizedAge runs from 0 at birth to 1 at death; with StartSize 1.5 and EndSize
            // 4.5, the size is 3 at half life.
            ps.Effectors.Add(new SingleLerpEffector
            {
                ValueParameter = "Size",
                FactorParameter = "NormalizedAge",
                StartParameter = "StartSize",
                EndParameter = "EndSize"
            });

            // Opacity 0.55, fading out over the second half of the lifetime.
            ps.Parameters.AddVarying<float>("Alpha");
            ps.Parameters.AddUniform<float>("TargetAlpha").DefaultValue = 0.55f;
            // FadeInEnd of 0 gives full alpha of 0.55 at birth; the fade starts at 0.25 s and
            // reaches zero at 0.5 s.
            ps.Effectors.Add(new SingleFadeEffector
            {
                ValueParameter = "Alpha",
                TargetValueParameter = "TargetAlpha",
                TimeParameter = "NormalizedAge",
                FadeInStart = 0,
                FadeInEnd = 0,
                FadeOutStart = 0.5f,
                FadeOutEnd = 1,
            });

            ps.Parameters.AddUniform<string>("Texture").DefaultValue = "sangre";
            // With AlphaBlend, ParticleBatch premultiplies the color by alpha before drawing.
            ps.Parameters.AddUniform<string>("BlendState").DefaultValue = "AlphaBlend";

            return ps;
        }
    }
}
