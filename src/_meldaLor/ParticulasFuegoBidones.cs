/*
 * Builds a new particle system for a small fire each time it is called. The fire is a steady
 * stream of at most 50 particles that drift and rise, spin slowly, and fade in and out. Each
 * particle shows one of four frames from a fire texture strip, and the particles are blended
 * additively. Particles start on a small disc around the system's pose, so the caller must place
 * and register the returned system itself.
 */
namespace _meldaLor
{
    using DigitalRune.Mathematics;
    using DigitalRune.Mathematics.Algebra;
    using DigitalRune.Mathematics.Statistics;
    using DigitalRune.Particles;
    using DigitalRune.Particles.Effectors;
    public class ParticulasFuegoBidones
    {
        public static ParticleSystem CreateFuegoBidones()
        {
            // Create new particle system.
            var particleSystem = new ParticleSystem
            {
                Name = "Campfire",
                MaxNumberOfParticles = 50, // Render up to 50 particles simultaneously.
            };

            // Each particle gets its own lifetime of 0.8 to 1.2 s; the fade points below are
            // fractions of this.
            particleSystem.Parameters.AddVarying<float>("Lifetime");
            particleSystem.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "Lifetime",
                Distribution = new UniformDistributionF(0.8f, 1.2f),
            });

            // At 30 particles per second with about 1 s of life, roughly 30 are alive at once,
            // below the 50 cap.
            particleSystem.Effectors.Add(new StreamEmitter
            {
                DefaultEmissionRate = 30,
            });
         

            particleSystem.Parameters.AddVarying<Vector3F>("Position");
            // Births are spread over a disc of radius 0.1 around the system's origin, keeping the
            // flame base narrow.
            particleSystem.Effectors.Add(new StartPositionEffector
            {
                Parameter = "Position",
                Distribution = new CircleDistribution { OuterRadius = 0.1f, InnerRadius = 0.0f }
            });

            // Moving direction.
          
            particleSystem.Parameters.AddUniform<Vector3F>("Direction").DefaultValue = Vector3F.Forward;

            // Moving speed.
            particleSystem.Parameters.AddVarying<float>("LinearSpeed");
            // Each particle moves at 0 to 1 unit per second along the shared Forward direction,
            // applied by the LinearVelocityEffector.
            particleSystem.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "LinearSpeed",
                Distribution = new UniformDistributionF(0, 1f)
            });

            particleSystem.Effectors.Add(new LinearVelocityEffector());

            
            // A damping of 1.0 is read by SingleDampingEffector to slow each particle's initial
            // speed over its life.
            particleSystem.Parameters.AddUniform<float>("Damping").DefaultValue = 1.0f;
            particleSystem.Effectors.Add(new SingleDampingEffector());

           
            // Wind acts as a constant acceleration. The large Y component (3) makes the flames
            // rise, while -0.2 in X and -0.5 in Z bend them slightly sideways.
            particleSystem.Parameters.AddUniform<Vector3F>("Wind").DefaultValue = new Vector3F(-0.2f, 3, -0.5f);
            particleSystem.Effectors.Add(new LinearAccelerationEffector { AccelerationParameter = "Wind" });
           
             // Get random rotation angle.
            particleSystem.Parameters.AddVarying<float>("Angle");
            // A random start angle between -π and π keeps neighbouring particles from looking
            // identical.
            particleSystem.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "Angle",
                Distribution = new UniformDistributionF(-ConstantsF.Pi, ConstantsF.Pi)
            });

            // Get random angular velocity.
            particleSystem.Parameters.AddVarying<float>("AngularSpeed");
            // Slow random spin of at most 0.2 radians per second in either direction, applied by
            // AngularVelocityEffector.
            particleSystem.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "AngularSpeed",
                Distribution = new UniformDistributionF(-0.2f, 0.2f)
            });

            particleSystem.Effectors.Add(new AngularVelocityEffector());

            
            // A single uniform size of 0.8 is shared by all particles.
            particleSystem.Parameters.AddUniform<float>("Size").DefaultValue = 0.8f;
         
            particleSystem.Parameters.AddVarying<float>("Alpha");
            // Fade points are fractions of normalized age. For a 1.0 s particle, alpha rises over
            // the first 0.2 s, holds, then drops to zero over the last 0.2 s.
            particleSystem.Effectors.Add(new SingleFadeEffector
            {
                ValueParameter = "Alpha",
                FadeInStart = 0.0f,
                FadeInEnd = 0.2f,
                FadeOutStart = 0.8f,
                FadeOutEnd = 1.0f,
            });

            // The texture is cut into four equal vertical strips of width 0.25 in U, each anchored
            // at its centre.
            particleSystem.Parameters.AddUniform<ParticleTexture>("Texture").DefaultValue = new ParticleTexture
            {
                Name = "FireParticles",
                Frames = new[]
                    {
                        new ParticleTextureFrame { TopLeft = new Vector2F(0, 0), BottomRight = new Vector2F(0.25f, 1), ReferencePoint = new Vector2F(0.5f, 0.5f), Scale = new Vector2F(1, 1) },
                        new ParticleTextureFrame { TopLeft=new Vector2F(0.25f, 0), BottomRight = new Vector2F(0.5f, 1), ReferencePoint = new Vector2F(0.5f, 0.5f), Scale = new Vector2F(1, 1) },
                        new ParticleTextureFrame { TopLeft=new Vector2F(0.5f, 0), BottomRight = new Vector2F(0.75f, 1), ReferencePoint = new Vector2F(0.5f, 0.5f), Scale = new Vector2F(1, 1) },
                        new ParticleTextureFrame { TopLeft=new Vector2F(0.75f, 0), BottomRight = new Vector2F(1, 1), ReferencePoint = new Vector2F(0.5f, 0.5f), Scale = new Vector2F(1, 1) }
                    }
            };


            particleSystem.Parameters.AddVarying<int>("Frame");
            // Each particle picks one of the four frames at birth and keeps it.
            particleSystem.Effectors.Add(new StartValueEffector<int>
            {
                Parameter = "Frame",
                Distribution = new Int32UniformDistribution(0, 3)
            });

          
            // Additive blending makes overlapping flames brighten rather than hide each other.
            particleSystem.Parameters.AddUniform<string>("BlendState").DefaultValue = "Additive";
            return particleSystem; 
        }
    }
}
