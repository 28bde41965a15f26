/*
 * Builds green smoke effects and places each one in the world as a child of a single parent
 * particle system. AñadeHumoRadiactivo asks CreateHumoRadiactivo for a new child system, poses it
 * at the given point and adds its emitter and start-position effectors. QuitaHumo removes every
 * child at once. Each child keeps at most 10 live particles that last 10 seconds each. Effectors
 * give each particle its own direction, speed, spin, growing size and fading alpha.
 */
namespace _meldaLor
{
    using DigitalRune.Mathematics;
    using DigitalRune.Mathematics.Algebra;
    using DigitalRune.Mathematics.Statistics;
    using DigitalRune.Particles;
    using DigitalRune.Particles.Effectors;
    using DigitalRune.Geometry;

    public class ParticulasHumoRadiactivo : ParticleSystem
    {
        public ParticulasHumoRadiactivo()
            : base()
        {
        }

        public void AñadeHumoRadiactivo(Vector3F posi)
        {
            // Each smoke child gets its own Pose, so earlier smoke stays where it was added. A -90°
            // X rotation turns local +Z into world +Y, so the smoke's UnitZ direction points up.
            var smoke = CreateHumoRadiactivo();
            smoke.Pose = new Pose(posi, Matrix33F.CreateRotationX(-MathHelper.ToRadians(90f))); //--> esto es para ponerlo en la Z del mundo
            // At 5 particles per second, the 1000-particle emission limit is reached after 200
            // seconds, and then this child stops emitting.
            smoke.Effectors.Add(new StreamEmitter { DefaultEmissionRate = 5, EmissionLimit = 1000 });
            // Start positions fall in a ring between radius 1 and 2 around the child's posed
            // origin.
            smoke.Effectors.Add(new StartPositionEffector { Distribution = new CircleDistribution { OuterRadius = 2, InnerRadius = 1 } });
            Children.Add(smoke);
        }

        public void QuitaHumo()
        {
            // There is no removal for a single position; every smoke added so far goes away
            // together.
            Children.Clear();
        }

        //Crea humo
        private static ParticleSystem CreateHumoRadiactivo()
        {
            // Caps the number of live particles in this one child, not across all children.
            var smoke = new ParticleSystem
            {             
                MaxNumberOfParticles = 10,
            };

            // Custom particle parameters.          
            smoke.Parameters.AddUniform<float>("Lifetime").DefaultValue = 10f; //Tiempo que dura en la vida
            smoke.Parameters.AddVarying<Vector3F>("Position");
            // Directions spread up to 0.6 around local +Z, which the pose set in
            // AñadeHumoRadiactivo turns upward.
            smoke.Parameters.AddVarying<Vector3F>("Direction");
            // Start value effectors.
            smoke.Effectors.Add(new StartDirectionEffector { Parameter = "Direction", Distribution = new DirectionDistribution { Direction = Vector3F.UnitZ, Deviation = 0.6f } });

            smoke.Parameters.AddVarying<float>("LinearSpeed");
            // LinearVelocityEffector moves Position along Direction by this per-particle speed,
            // picked between 0 and 2.
            smoke.Effectors.Add(new StartValueEffector<float> { Parameter = "LinearSpeed", Distribution = new UniformDistributionF(0, 2) });
            smoke.Effectors.Add(new LinearVelocityEffector());

            // No start effector sets Angle; AngularVelocityEffector advances it each step by
            // AngularSpeed, picked between -1 and 1.
            smoke.Parameters.AddVarying<float>("Angle");

            smoke.Parameters.AddVarying<float>("AngularSpeed");
            smoke.Effectors.Add(new StartValueEffector<float> { Parameter = "AngularSpeed", Distribution = new UniformDistributionF(-1f, 1f) });
            smoke.Effectors.Add(new AngularVelocityEffector());

            smoke.Parameters.AddVarying<float>("StartSize");
            smoke.Effectors.Add(new StartValueEffector<float> { Parameter = "StartSize", Distribution = new UniformDistributionF(2, 3) });
            smoke.Parameters.AddVarying<float>("EndSize");
            smoke.Effectors.Add(new StartValueEffector<float> { Parameter = "EndSize", Distribution = new UniformDistributionF(4, 10) });
            smoke.Parameters.AddVarying<float>("Size");
            // Size goes linearly from StartSize to EndSize over the particle's life. For example,
            // with start 2 and end 8, a particle at NormalizedAge 0.5 has size 5.
            smoke.Effectors.Add(new SingleLerpEffector {  StartParameter = "StartSize", EndParameter = "EndSize", ValueParameter = "Size", FactorParameter = "NormalizedAge" });

            smoke.Parameters.AddUniform<Vector3F>("Color").DefaultValue = new Vector3F(0f, 1f, 0f);

            // With a 10 second lifetime, alpha rises from 0 to TargetAlpha 1 during the first
            // second. It holds from 1 s to 7 s and fades out from 7 s to 10 s.
            smoke.Parameters.AddVarying<float>("Alpha");
            smoke.Parameters.AddUniform<float>("TargetAlpha").DefaultValue = 1f;
            smoke.Effectors.Add(new SingleFadeEffector
            {
                ValueParameter = "Alpha",
                TargetValueParameter = "TargetAlpha",
                TimeParameter = "NormalizedAge",
                FadeInStart = 0,
                FadeInEnd = 0.1f,
                FadeOutStart = 0.7f,
                FadeOutEnd = 1f,
            });

            // One frame covers the whole texture, with its reference point at the centre.
            smoke.Parameters.AddUniform<ParticleTexture>("Texture").DefaultValue = new ParticleTexture { Name = "Smoke", Frames = new[] { new ParticleTextureFrame { TopLeft = new Vector2F(0.0f, 0.0f), BottomRight = new Vector2F(1.0f, 1.0f), ReferencePoint = new Vector2F(0.5f, 0.5f), Scale = new Vector2F(1.0f, 1.0f) } } };
            return smoke;
        }
    }
}
