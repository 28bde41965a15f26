/*
 * Builds a DigitalRune blood-burst effect in which the outer system holds a single child system,
 * and each AñadeSangre call emits a batch of particles into that child. Every particle starts at
 * the system's origin and flies off in a random direction on the unit sphere. It then slows under
 * damping, spins, grows and fades over a half-second life. All parameters and effectors are set up
 * once in the constructor, so the effect is fully configured before any particle is added.
 */
using System;
using System.Linq;
using DigitalRune.Particles;
using DigitalRune.Particles.Effectors;
using DigitalRune.Particles.Modifiers;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Mathematics.Statistics;


namespace _meldaLor
{
    /// <summary>
    /// Derives from ParticleSystem so the whole burst can be added, posed and updated as one
    /// system; only the child created below is given particles in this class.
    /// </summary>
    class ParticulasSangreExplosion: ParticleSystem
    {
        // Create the particle systems.
        public ParticulasSangreExplosion()
        {
            ParticleSystemCollection myParticleSystemCollection = new ParticleSystemCollection();
            myParticleSystemCollection.Add(CreateSangre());
            // Children must be assigned here because AñadeSangre reaches the blood system by index
            // as Children[0].
            Children = myParticleSystemCollection;
        }

        public void AñadeSangre()
        {
            // Each call asks for eight particles against a cap of 20, so two bursts still alive
            // within the 0.5 s lifetime already take 16 of the 20 slots.
            Children[0].AddParticles(8);
        }

        private ParticleSystem CreateSangre()
        {
            // Random = Random hands the parent's random generator to the child, so every random
            // start value below is drawn from that one generator.
            ParticleSystem ps = new ParticleSystem()
            {
                Name = "SangreExplosion",
                MaxNumberOfParticles = 20, // Max!!!
                Random = Random,
            };

            // Define the "Lifetime" parameter.
            ps.Parameters.AddUniform<float>("Lifetime").DefaultValue = 0.5f;

            // Initialize the start position.
            ps.Parameters.AddVarying<Vector3F>("Position");
            // Position starts at zero in the system's own space, so where the blood appears
            // depends on the pose given to the owning system.
            ps.Effectors.Add(new StartPositionEffector
            {
                Parameter = "Position",
                DefaultValue = Vector3F.Zero
            });

            // Initialize a random start velocity.
            ps.Parameters.AddVarying<Vector3F>("Direction");          
            // Inner and outer radius are both 1, so every direction is a unit vector and
            // LinearSpeed alone sets how fast a particle travels.
            ps.Effectors.Add(new StartDirectionEffector
            {
                Parameter = "Direction",
                Distribution = new SphereDistribution { InnerRadius = 1, OuterRadius = 1 }
            });
            ps.Parameters.AddVarying<float>("LinearSpeed");
            // Start speed is drawn uniformly between 5 and 10; LinearVelocityEffector then moves
            // Position along Direction by LinearSpeed scaled by elapsed time.
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "LinearSpeed",
                Distribution = new UniformDistributionF(5, 10)
            });
            ps.Effectors.Add(new LinearVelocityEffector
            {
                PositionParameter = "Position",
                DirectionParameter = "Direction",
                SpeedParameter = "LinearSpeed"
            });

            // Damp the particle velocity.
            ps.Parameters.AddUniform<float>("Damping").DefaultValue = 6;
            // A damping value of 6 keeps shrinking LinearSpeed, so the burst spreads fast at first
            // and then nearly stalls before the particles die.
            ps.Effectors.Add(new SingleDampingEffector
            {
                ValueParameter = "LinearSpeed",
                DampingParameter = "Damping"
            });

            // Initialize a random angle and rotation speed.
            ps.Parameters.AddVarying<float>("Angle");
            // Each particle gets a random starting angle anywhere in the full circle from −π to π
            // and a spin speed between −1 and 1 that AngularVelocityEffector adds to it.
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
            ps.Effectors.Add(new AngularVelocityEffector
            {
                AngleParameter = "Angle",
                SpeedParameter = "AngularSpeed"
            });

            // Interpolate from start size to end size.
            ps.Parameters.AddVarying<float>("StartSize");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "StartSize",
                Distribution = new UniformDistributionF(2, 4)
            });
            ps.Parameters.AddVarying<float>("EndSize");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "EndSize",
                Distribution = new UniformDistributionF(6, 12)
            });
            ps.Parameters.AddVarying<float>("Size");
            // Size is StartSize + (EndSize − StartSize) × NormalizedAge; for a particle born with
            // 3 and 9 that gives 3 at birth, 6 at age 0.5 and 9 as it dies.
            ps.Effectors.Add(new SingleLerpEffector
            {
                ValueParameter = "Size",
                FactorParameter = "NormalizedAge",
                StartParameter = "StartSize",
                EndParameter = "EndSize"
            });

            // Fade particles out.        
            ps.Parameters.AddVarying<float>("Alpha");
            ps.Parameters.AddUniform<float>("TargetAlpha").DefaultValue = 0.55f;
            // With a 0.5 s lifetime, alpha holds at 0.55 for the first 0.25 s and then falls to 0
            // by the time the particle dies.
            ps.Effectors.Add(new SingleFadeEffector
            {
                ValueParameter = "Alpha",
                TargetValueParameter = "TargetAlpha",
                // The normalized age of the particle is 0 when it is born (lifetime = 0)
                // and it is 1 when it dies (lifetime = lifetime).
                TimeParameter = "NormalizedAge",
                // Start at normal alpha without fading in.
                FadeInStart = 0,
                FadeInEnd = 0,
                // Stay at normal alpha until normalized age is 0.5.
                // Then fade to zero from 0.5 to 1.
                FadeOutStart = 0.5f,
                FadeOutEnd = 1,
            });


            // Define the "Texture" parameter. 
            ps.Parameters.AddUniform<string>("Texture").DefaultValue = "sangre";

            // Define the "BlendState" parameter. 
            ps.Parameters.AddUniform<string>("BlendState").DefaultValue = "AlphaBlend";

            return ps;
        }
    }
}
