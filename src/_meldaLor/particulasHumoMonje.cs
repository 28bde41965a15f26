/*
 * Defines a smoke effect as a particle system whose single child carries all the smoke behaviour.
 * The constructor builds that child with CreateHumoMonje and installs it as Children, and
 * AñadeHumoMonje emits bursts of 20 particles into it. Each particle leaves the origin in a random
 * direction at a damped speed. It spins and grows as it goes, and fades in and out over a
 * 0.8-second life. It is drawn with one of two halves of a smoke texture.
 */
using System;
using DigitalRune.Particles;
using DigitalRune.Particles.Effectors;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Mathematics.Statistics;


namespace _meldaLor
{
    class particulasHumoMonje : ParticleSystem
    {
        public particulasHumoMonje()
        {
            var myParticleSystemCollection = new ParticleSystemCollection();

            myParticleSystemCollection.Add(CreateHumoMonje());
            Children = myParticleSystemCollection;
           
        }

        public void AñadeHumoMonje()
        {
            // Children[0] is the smoke system set in the constructor; with its cap of 400
            // particles, twenty bursts fill it while all of them are still alive.
            Children[0].AddParticles(20);
        }

        private ParticleSystem CreateHumoMonje()
        {
          

            // Random = Random gives the child the parent's random generator, so every start value
            // below draws from that one generator.
            ParticleSystem humoMonje = new ParticleSystem { Name = "Smoke", MaxNumberOfParticles = 400, Random = Random };

            humoMonje.Parameters.AddUniform<float>("Lifetime").DefaultValue = 0.8f;

            humoMonje.Parameters.AddVarying<Vector3F>("Position");
            humoMonje.Effectors.Add(new StartPositionEffector { Parameter = "Position", DefaultValue = Vector3F.Zero });

            humoMonje.Parameters.AddVarying<Vector3F>("Direction");
            // Inner and outer radius both set to 1 place the directions on the surface of the unit
            // sphere, so each direction has length 1 and LinearSpeed alone sets how fast a
            // particle moves.
            humoMonje.Effectors.Add(new StartDirectionEffector
            {
                Parameter = "Direction",
                Distribution = new SphereDistribution { InnerRadius = 1, OuterRadius = 1 }
            });

            humoMonje.Parameters.AddVarying<float>("LinearSpeed");
            humoMonje.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "LinearSpeed",
                Distribution = new UniformDistributionF(0.5f, 5.0f)
            });

            // Moves Position by Direction times LinearSpeed on each step, so damping LinearSpeed
            // below also slows the motion.
            humoMonje.Effectors.Add(new LinearVelocityEffector
            {
                PositionParameter = "Position",
                DirectionParameter = "Direction",
                SpeedParameter = "LinearSpeed"
            });

            // Also, let them slow down over time.
            humoMonje.Parameters.AddUniform<float>("Damping").DefaultValue = 2.0f;
            // A damping of 2 shrinks LinearSpeed over the particle's life, starting from its
            // initial 0.5 to 5 units per second.
            humoMonje.Effectors.Add(new SingleDampingEffector
            {
                ValueParameter = "LinearSpeed",
                DampingParameter = "Damping"
            });

          
            humoMonje.Parameters.AddVarying<float>("Angle");
            humoMonje.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "Angle",
                Distribution = new UniformDistributionF(-(float)Math.PI/2, (float)Math.PI/2)
            });

          
            // Angular speed is in radians per second and may be positive or negative, so particles
            // spin either way from a start angle between -π/2 and π/2.
            humoMonje.Parameters.AddVarying<float>("AngularSpeed");
            humoMonje.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "AngularSpeed",
                Distribution = new UniformDistributionF(-0.4f, 0.4f)
            });

            humoMonje.Effectors.Add(new AngularVelocityEffector
            {
                AngleParameter = "Angle",
                SpeedParameter = "AngularSpeed"
            });

            // Let particles grow over time.
            humoMonje.Parameters.AddVarying<float>("StartSize");
            humoMonje.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "StartSize",
                Distribution = new UniformDistributionF(1.0f, 2.0f)
            });

            humoMonje.Parameters.AddVarying<float>("EndSize");
            humoMonje.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "EndSize",
                Distribution = new UniformDistributionF(2.5f, 3.0f)
            });

            humoMonje.Parameters.AddVarying<float>("Size");
            // NormalizedAge runs from 0 at birth to 1 at death, so a particle with StartSize 1.5
            // and EndSize 2.5 is 2.0 halfway through its life.
            humoMonje.Effectors.Add(new SingleLerpEffector
            {
                ValueParameter = "Size",
                FactorParameter = "NormalizedAge",
                StartParameter = "StartSize",
                EndParameter = "EndSize"
            });

            
            // Color is uniform, so every particle in the system shares it.
            humoMonje.Parameters.AddUniform<Vector3F>("Color").DefaultValue = new Vector3F(0.2f,0.2f,0.8f);
            humoMonje.Parameters.AddVarying<float>("Alpha");
            // With a Lifetime of 0.8, alpha rises to TargetAlpha over the first 0.28 seconds,
            // holds until 0.4 seconds, and then falls to zero by the end of the particle's life.
            humoMonje.Parameters.AddUniform<float>("TargetAlpha").DefaultValue = 1.0f;

            // Let the particles fade in and out.
            humoMonje.Effectors.Add(new SingleFadeEffector
            {
                ValueParameter = "Alpha",
                TargetValueParameter = "TargetAlpha",
                TimeParameter = "NormalizedAge",
                FadeInStart = 0.0f,
                FadeInEnd = 0.35f,
                FadeOutStart = 0.5f,
                FadeOutEnd = 1.0f               
            });

         
            // The texture.
            humoMonje.Parameters.AddUniform<ParticleTexture>("Texture").DefaultValue = new ParticleTexture
            {
                Name = "Smoke2",
                Frames = new[]
                         {
                             new ParticleTextureFrame
                             {
                               // The two frames split the texture into left and right halves, and
                               // each is centred on its reference point at full scale.
                               TopLeft=new Vector2F(0,0),
                               BottomRight=new Vector2F(0.5f,1),
                               ReferencePoint=new Vector2F(0.5f,0.5f),
                               Scale=new Vector2F(1,1)
                             },
                             new ParticleTextureFrame
                             {
                               TopLeft=new Vector2F(0.5f,0f),
                               BottomRight=new Vector2F(1,1),
                               ReferencePoint=new Vector2F(0.5f,0.5f),
                               Scale=new Vector2F(1,1)
                             }
                         }
            };

            humoMonje.Parameters.AddVarying<int>("Frame");
            // Each particle takes its Frame index from this distribution at birth, and that index
            // selects an entry of the Frames array above.
            humoMonje.Effectors.Add(new StartValueEffector<int>
            {
                Parameter = "Frame",
                Distribution = new Int32UniformDistribution(0, 1)
            });

            // Enable depth-sorting so that the textures blend nicely.
            humoMonje.Parameters.AddUniform<bool>("IsDepthSorted").DefaultValue = true;

            // The child is returned without being added anywhere; the constructor places it in
            // Children.
            return humoMonje;
        }
    }

}
