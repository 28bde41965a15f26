using System;
using DigitalRune.Particles;
using DigitalRune.Particles.Effectors;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Mathematics.Statistics;

namespace _meldaLor
{
    /// <summary>
    /// Rain around the camera: lluvia moves the system to the camera position every frame. Drops
    /// start in a square 30 wide, 8 above the system, and fall straight down as vertical streaks.
    /// </summary>
    public static class Rain
    {
        public static ParticleSystem Create()
        {
            var ps = new ParticleSystem
            {
                Name = "Rain",
                MaxNumberOfParticles = 600,
            };

            // 600 drops per second living 0.8 s keeps about 480 alive.
            ps.Parameters.AddUniform<float>("Lifetime").DefaultValue = 0.8f;
            ps.Effectors.Add(new StreamEmitter { DefaultEmissionRate = 600 });

            ps.Parameters.AddVarying<Vector3F>("Position");
            ps.Effectors.Add(new StartPositionEffector
            {
                Parameter = "Position",
                Distribution = new DistribucionCuadrado { Lado = 30, Altura = 8 }
            });

            ps.Parameters.AddUniform<Vector3F>("Direction").DefaultValue = Vector3F.Down;
            ps.Parameters.AddUniform<float>("LinearSpeed").DefaultValue = 15;
            ps.Effectors.Add(new LinearVelocityEffector());

            ps.Parameters.AddUniform<float>("Size").DefaultValue = 0.8f;
            ps.Parameters.AddUniform<float>("Alpha").DefaultValue = 0.4f;
            ps.Parameters.AddUniform<Vector3F>("Color").DefaultValue = new Vector3F(0.7f, 0.75f, 0.8f);

            // A thin streak: a tenth as wide as it is tall, kept upright facing the camera.
            ps.Parameters.AddUniform<ParticleTexture>("Texture").DefaultValue = new ParticleTexture
            {
                Name = "lluvia",
                Frames = new[] { new ParticleTextureFrame { TopLeft = new Vector2F(0, 0), BottomRight = new Vector2F(1, 1), ReferencePoint = new Vector2F(0.5f, 0.5f), Scale = new Vector2F(0.1f, 1) } }
            };
            ps.Parameters.AddUniform<ParticleBillboardOrientation>("BillboardOrientation").DefaultValue = ParticleBillboardOrientation.AxialUp;
            ps.Parameters.AddUniform<string>("BlendState").DefaultValue = "AlphaBlend";

            return ps;
        }

        /// <summary>Points in a horizontal square of side Lado, Altura above the origin.</summary>
        private class DistribucionCuadrado : Distribution<Vector3F>
        {
            public float Lado;
            public float Altura;

            public override Vector3F Next(Random random)
            {
                return new Vector3F(random.NextFloat(-Lado / 2, Lado / 2), Altura, random.NextFloat(-Lado / 2, Lado / 2));
            }
        }
    }
}
