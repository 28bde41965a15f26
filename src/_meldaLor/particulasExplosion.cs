/*
 * Builds the grenade blast as a parent system with two child systems, made once in the
 * constructor: fire at index 0 and smoke at index 1. Explode reaches the children only by those
 * indices, so the order of the Add calls must stay as it is. Both children share the parent's
 * Random. Each child is set up by adding named parameters and the effectors that read and write
 * them; the last parameters of each only describe how the particles are drawn.
 */
using System;
using DigitalRune.Particles;
using DigitalRune.Particles.Effectors;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Mathematics.Statistics;

namespace _meldaLor
{
    /// <summary>
    /// Grenade blast: a short additive fireball plus slower smoke that outlives it. Explode emits
    /// both at the system pose.
    /// </summary>
    public class particulasExplosion : ParticleSystem
    {
        public particulasExplosion()
        {
            ParticleSystemCollection myParticleSystemCollection = new ParticleSystemCollection();
            myParticleSystemCollection.Add(CreateFuego());
            myParticleSystemCollection.Add(CreateHumo());
            Children = myParticleSystemCollection;
        }

        /// <summary>
        /// Each call is one blast of 30 fire and 20 smoke particles. With caps of 60 and 40, two
        /// blasts can overlap fully while fire lives 0.6 s and smoke up to 2.5 s; a third within
        /// those times would pass the caps.
        /// </summary>
        public void Explode()
        {
            Children[0].AddParticles(30);
            Children[1].AddParticles(20);
        }

        /// <summary>
        /// Lifetime is a uniform parameter here, so every fire particle lives exactly 0.6 s, while
        /// the smoke draws a lifetime for each particle.
        /// </summary>
        private ParticleSystem CreateFuego()
        {
            ParticleSystem ps = new ParticleSystem()
            {
                Name = "Fuego",
                MaxNumberOfParticles = 60,
                Random = Random,
            };

            ps.Parameters.AddUniform<float>("Lifetime").DefaultValue = 0.6f;

            // Inner radius 0 makes the start positions fill a solid ball of radius 0.5.
            ps.Parameters.AddVarying<Vector3F>("Position");
            ps.Effectors.Add(new StartPositionEffector
            {
                Parameter = "Position",
                Distribution = new SphereDistribution { InnerRadius = 0, OuterRadius = 0.5f }
            });

            // Inner and outer radius both 1 give unit vectors on the sphere surface, so fire flies
            // out evenly in all directions and its speed comes only from LinearSpeed.
            ps.Parameters.AddVarying<Vector3F>("Direction");
            ps.Effectors.Add(new StartDirectionEffector
            {
                Parameter = "Direction",
                Distribution = new SphereDistribution { InnerRadius = 1, OuterRadius = 1 }
            });
            ps.Parameters.AddVarying<float>("LinearSpeed");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "LinearSpeed",
                Distribution = new UniformDistributionF(4, 10)
            });
            ps.Effectors.Add(new LinearVelocityEffector());
            // Strong damping: the fireball bursts out and stops within its short life.
            ps.Parameters.AddUniform<float>("Damping").DefaultValue = 5;
            ps.Effectors.Add(new SingleDampingEffector());

            // A random start rotation keeps the sprites from looking alike; fire has no
            // AngularSpeed, so each particle keeps its angle.
            ps.Parameters.AddVarying<float>("Angle");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "Angle",
                Distribution = new UniformDistributionF(-ConstantsF.Pi, ConstantsF.Pi)
            });

            // Size runs linearly with normalized age from 1 to 4: at 0.3 s, half of the 0.6 s
            // life, it is 2.5.
            ps.Parameters.AddUniform<float>("StartSize").DefaultValue = 1;
            ps.Parameters.AddUniform<float>("EndSize").DefaultValue = 4;
            ps.Parameters.AddVarying<float>("Size");
            ps.Effectors.Add(new SingleLerpEffector
            {
                ValueParameter = "Size",
                StartParameter = "StartSize",
                EndParameter = "EndSize"
            });

            // Alpha rises over the first tenth of the life (0.06 s), stays full until 0.3 of it
            // (0.18 s), then falls to zero at the end.
            ps.Parameters.AddVarying<float>("Alpha");
            ps.Effectors.Add(new SingleFadeEffector
            {
                ValueParameter = "Alpha",
                FadeInStart = 0,
                FadeInEnd = 0.1f,
                FadeOutStart = 0.3f,
                FadeOutEnd = 1,
            });

            // No Color is set for the fire, unlike the smoke, so only the texture gives its hue;
            // additive blending adds its light to whatever lies behind.
            ps.Parameters.AddUniform<string>("Texture").DefaultValue = "Fire";
            ps.Parameters.AddUniform<string>("BlendState").DefaultValue = "Additive";
            // After the smoke, so the fire shines through it.
            ps.Parameters.AddUniform<int>("DrawOrder").DefaultValue = 1;

            return ps;
        }

        private ParticleSystem CreateHumo()
        {
            ParticleSystem ps = new ParticleSystem()
            {
                Name = "Humo",
                MaxNumberOfParticles = 40,
                Random = Random,
            };

            // Each puff lives 1.5 to 2.5 s, so the smoke thins out unevenly and stays well after
            // the 0.6 s fireball.
            ps.Parameters.AddVarying<float>("Lifetime");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "Lifetime",
                Distribution = new UniformDistributionF(1.5f, 2.5f)
            });

            // Radius 1, twice the fire's, so the smoke covers the whole blast.
            ps.Parameters.AddVarying<Vector3F>("Position");
            ps.Effectors.Add(new StartPositionEffector
            {
                Parameter = "Position",
                Distribution = new SphereDistribution { InnerRadius = 0, OuterRadius = 1 }
            });

            // Mostly upward, the smoke rises slowly.
            ps.Parameters.AddVarying<Vector3F>("Direction");
            // Deviation 1.2 rad lets directions spread almost 70 degrees from straight up.
            ps.Effectors.Add(new StartDirectionEffector
            {
                Parameter = "Direction",
                Distribution = new DirectionDistribution { Direction = Vector3F.Up, Deviation = 1.2f }
            });
            // Speeds of 0.5 to 2 with no damping effector, so each puff drifts at a constant speed
            // for its whole life.
            ps.Parameters.AddVarying<float>("LinearSpeed");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "LinearSpeed",
                Distribution = new UniformDistributionF(0.5f, 2)
            });
            ps.Effectors.Add(new LinearVelocityEffector());

            ps.Parameters.AddVarying<float>("Angle");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "Angle",
                Distribution = new UniformDistributionF(-ConstantsF.Pi, ConstantsF.Pi)
            });
            // Spin of at most 0.5 rad per second either way, added to Angle by the next effector,
            // so puffs turn slowly.
            ps.Parameters.AddVarying<float>("AngularSpeed");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "AngularSpeed",
                Distribution = new UniformDistributionF(-0.5f, 0.5f)
            });
            ps.Effectors.Add(new AngularVelocityEffector());

            // Size grows from 2 to 6 over the life; a 2 s puff is size 4 at 1 s.
            ps.Parameters.AddUniform<float>("StartSize").DefaultValue = 2;
            ps.Parameters.AddUniform<float>("EndSize").DefaultValue = 6;
            ps.Parameters.AddVarying<float>("Size");
            ps.Effectors.Add(new SingleLerpEffector
            {
                ValueParameter = "Size",
                StartParameter = "StartSize",
                EndParameter = "EndSize"
            });

            ps.Parameters.AddVarying<float>("Alpha");
            // TargetAlpha caps the opacity at 0.6. For a 2 s puff: fade-in over 0.4 s, full until
            // 1 s, gone at 2 s.
            ps.Parameters.AddUniform<float>("TargetAlpha").DefaultValue = 0.6f;
            ps.Effectors.Add(new SingleFadeEffector
            {
                ValueParameter = "Alpha",
                TargetValueParameter = "TargetAlpha",
                FadeInStart = 0,
                FadeInEnd = 0.2f,
                FadeOutStart = 0.5f,
                FadeOutEnd = 1,
            });

            ps.Parameters.AddUniform<Vector3F>("Color").DefaultValue = new Vector3F(0.3f, 0.3f, 0.3f);
            ps.Parameters.AddUniform<string>("Texture").DefaultValue = "Smoke";
            ps.Parameters.AddUniform<string>("BlendState").DefaultValue = "AlphaBlend";
            // Depth sorting keeps overlapping alpha-blended puffs in the right order.
            ps.Parameters.AddUniform<bool>("IsDepthSorted").DefaultValue = true;

            return ps;
        }
    }
}
