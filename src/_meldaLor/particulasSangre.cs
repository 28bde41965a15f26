/*
 * Builds a small DigitalRune blood-splash effect. The outer system holds a single child, and each
 * AñadeSangre call emits four particles into that child. Particles start at the system's origin,
 * fly off in random directions at low speed, slow under damping, spin, grow from under one unit to
 * at most two, and fade over a half-second life. Every parameter and effector is set up in the
 * constructor, before any particle is added.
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
    public class particulasSangre: ParticleSystem
    {
        // Create the particle systems.
        public particulasSangre()
        {
            ParticleSystemCollection myParticleSystemCollection = new ParticleSystemCollection();
            myParticleSystemCollection.Add(CreateSangre());
            // AñadeSangre relies on this assignment, since it reaches the blood system as
            // Children[0].
            Children = myParticleSystemCollection;
        }

        public void AñadeSangre()
        {
            // Four particles per call against a cap of 10 means two splashes still alive within
            // the 0.5 s lifetime already take 8 of the 10 slots.
            Children[0].AddParticles(4);
        }

        private ParticleSystem CreateSangre()
        {
            // Random = Random gives the child the parent's random generator, so every random start
            // value below comes from that one generator.
            ParticleSystem ps = new ParticleSystem()
            {
                Name = "Sangre",
                MaxNumberOfParticles =10, // Max!!!
                Random = Random,
            };

            // Define the "Lifetime" parameter.
            ps.Parameters.AddUniform<float>("Lifetime").DefaultValue = 0.5f;

            // Initialize the start position.
            ps.Parameters.AddVarying<Vector3F>("Position");
            ps.Effectors.Add(new StartPositionEffector
            {
                Parameter = "Position",
                DefaultValue = Vector3F.Zero
            });

            // Initialize a random start velocity.
            ps.Parameters.AddVarying<Vector3F>("Direction");          
            // A radius of exactly 1 makes every direction a unit vector, so LinearSpeed alone sets
            // how fast a particle moves.
            ps.Effectors.Add(new StartDirectionEffector
            {
                Parameter = "Direction",
                Distribution = new SphereDistribution { InnerRadius = 1, OuterRadius = 1 }
            });
            ps.Parameters.AddVarying<float>("LinearSpeed");
            // Start speed is drawn between 2 and 5, and LinearVelocityEffector moves Position
            // along Direction by that speed scaled by elapsed time.
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "LinearSpeed",
                Distribution = new UniformDistributionF(2, 5)
            });
            ps.Effectors.Add(new LinearVelocityEffector
            {
                PositionParameter = "Position",
                DirectionParameter = "Direction",
                SpeedParameter = "LinearSpeed"
            });

            // Damp the particle velocity.
            ps.Parameters.AddUniform<float>("Damping").DefaultValue = 6;
            // A damping value of 6 keeps cutting LinearSpeed, so a splash spreads briefly and then
            // nearly stops before its particles die.
            ps.Effectors.Add(new SingleDampingEffector
            {
                ValueParameter = "LinearSpeed",
                DampingParameter = "Damping"
            });

            // Initialize a random angle and rotation speed.
            ps.Parameters.AddVarying<float>("Angle");
            // The start angle covers the full circle, and AngularVelocityEffector then turns it by
            // a spin speed drawn between −1 and 1.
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
                Distribution = new UniformDistributionF(0.5f, 1)
            });
            ps.Parameters.AddVarying<float>("EndSize");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "EndSize",
                Distribution = new UniformDistributionF(1, 2)
            });
            ps.Parameters.AddVarying<float>("Size");
            // Size is StartSize + (EndSize − StartSize) × NormalizedAge; with 0.75 and 1.5 it is
            // 1.125 at age 0.5 and 1.5 at death.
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
            // With the 0.5 s lifetime, alpha holds at 0.55 for 0.25 s and then falls to 0 by the
            // time the particle dies.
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
