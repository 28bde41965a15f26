/*
 * Builds, per call, the particle system for the bomb blast driven by ExplosionBomba. It is a
 * dense, short-lived stream of additive fire particles born on a circle that drift upward, grow
 * and fade. ExplosionBomba replaces the StartPositionEffector's distribution every frame to widen
 * the ring, so that effector has to remain in the system.
 */
namespace _meldaLor
{
    using DigitalRune.Mathematics;
    using DigitalRune.Mathematics.Algebra;
    using DigitalRune.Mathematics.Statistics;
    using DigitalRune.Particles;
    using DigitalRune.Particles.Effectors;
    public static class paticulaExplosionBomba
    {

        public static ParticleSystem create()
        {
            var particleSystem = new ParticleSystem
            {
                Name = "Fire",
                MaxNumberOfParticles = 500
            };
            // Every particle lives exactly 0.5 s, so the age-based fades and size changes below
            // all span half a second.
            particleSystem.Parameters.AddUniform<float>("Lifetime").DefaultValue = 0.5f;
             // Emission stops after 10000 particles in total, which takes about 4 s at 2520 per
             // second (10000 / 2520 ≈ 3.97).
             particleSystem.Effectors.Add(new StreamEmitter
            {
              DefaultEmissionRate = 2520,
                EmissionLimit = 10000,
            });

             particleSystem.Parameters.AddVarying<Vector3F>("Position");
             // Starting ring of radius 2; ExplosionBomba overwrites this distribution each update.
             particleSystem.Effectors.Add(new StartPositionEffector
             {
                 Parameter = "Position",
                 Distribution = new CircleDistribution { OuterRadius = 2.0f, InnerRadius = 2.0f }
             });

             particleSystem.Parameters.AddVarying<Vector3F>("Direction").DefaultValue = new Vector3F(1, 0, 0);
             // A deviation of 2π around the up axis spreads start directions over every direction.
             particleSystem.Effectors.Add(new StartDirectionEffector
             {
                 Parameter = "Direction",
                 Distribution = new DirectionDistribution
                 {
                     Deviation = ConstantsF.TwoPi,
                     Direction = Vector3F.UnitY
                 }
             });

             particleSystem.Parameters.AddVarying<float>("LinearSpeed");
             // Start speeds of 0 to 0.5 keep particles close to the ring they were born on.
             particleSystem.Effectors.Add(new StartValueEffector<float>
             {
                 Parameter = "LinearSpeed",
                 Distribution = new UniformDistributionF(0, 0.5f)
             });

             particleSystem.Effectors.Add(new LinearVelocityEffector());
             // A constant upward acceleration of 1 unit/s² makes the fire drift upward as it ages.
             particleSystem.Parameters.AddUniform<Vector3F>("LinearAcceleration").DefaultValue = new Vector3F(0, 1, 0);
             particleSystem.Effectors.Add(new LinearAccelerationEffector());

             particleSystem.Parameters.AddVarying<float>("Angle");             
             particleSystem.Effectors.Add(new StartValueEffector<float>
             {
                 Parameter = "Angle",
                 Distribution = new UniformDistributionF(-ConstantsF.Pi, ConstantsF.Pi)
             });                  

             particleSystem.Parameters.AddUniform<float>("TargetAlpha").DefaultValue = 1.0f;

             particleSystem.Parameters.AddVarying<float>("Alpha");

             // With a 0.5 s lifetime, alpha reaches TargetAlpha (1.0) at 0.05 s, starts fading at
             // 0.1 s and reaches zero at 0.5 s.
             particleSystem.Effectors.Add(new SingleFadeEffector
             {
                 ValueParameter = "Alpha",
                 TargetValueParameter = "TargetAlpha",
                 FadeInStart = 0.0f,
                 FadeInEnd = 0.1f,
                 FadeOutStart = 0.2f,
                 FadeOutEnd = 1.0f,
             });

             particleSystem.Parameters.AddVarying<float>("Size");
             particleSystem.Parameters.AddUniform<float>("StartSize").DefaultValue = 0f;
             particleSystem.Parameters.AddUniform<float>("EndSize").DefaultValue = 10.5f;
             // Size is interpolated by normalized age from 0 to 10.5. At 0.25 s (age 0.5) a
             // particle is 5.25 units across.
             particleSystem.Effectors.Add(new SingleLerpEffector
                 {
                     ValueParameter = "Size",
                     FactorParameter = "NormalizedAge",
                     StartParameter = "StartSize",
                     EndParameter = "EndSize"
                 });
          

            particleSystem.Parameters.AddUniform<string>("Texture").DefaultValue = "Fire";

            particleSystem.Parameters.AddUniform<string>("BlendState").DefaultValue = "Additive";

            // DrawOrder 100 sets this system's place in the draw order relative to other particle
            // systems.
            particleSystem.Parameters.AddUniform<int>("DrawOrder").DefaultValue = 100;
            return particleSystem; 
        }
    }
}
