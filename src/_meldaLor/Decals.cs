using DigitalRune.Particles;
using DigitalRune.Particles.Effectors;
using DigitalRune.Mathematics.Algebra;

namespace _meldaLor
{
    /// <summary>
    /// Bullet holes. Player adds each one with AddParticles(1, null) and then writes its world
    /// "Position", "Normal" and "Axis" itself, so the system has no start effectors for them.
    /// </summary>
    public static class Decals
    {
        public static ParticleSystem Create()
        {
            var ps = new ParticleSystem
            {
                Name = "Decals",
                MaxNumberOfParticles = 100,
            };

            // Each hole stays 20 s and fades out over its last quarter.
            ps.Parameters.AddUniform<float>("Lifetime").DefaultValue = 20;

            ps.Parameters.AddVarying<Vector3F>("Position");
            ps.Parameters.AddVarying<Vector3F>("Normal").DefaultValue = Vector3F.Backward;
            ps.Parameters.AddVarying<Vector3F>("Axis").DefaultValue = Vector3F.Up;

            ps.Parameters.AddUniform<float>("Size").DefaultValue = 0.2f;

            ps.Parameters.AddVarying<float>("Alpha");
            ps.Effectors.Add(new SingleFadeEffector
            {
                ValueParameter = "Alpha",
                FadeInStart = 0,
                FadeInEnd = 0,
                FadeOutStart = 0.75f,
                FadeOutEnd = 1,
            });

            // The quad lies on the wall: its normal and up axis come from each particle.
            ps.Parameters.AddUniform<ParticleBillboardOrientation>("BillboardOrientation").DefaultValue = new ParticleBillboardOrientation
            {
                NormalParameter = "Normal",
                AxisParameter = "Axis",
            };

            ps.Parameters.AddUniform<string>("Texture").DefaultValue = "impacto";
            ps.Parameters.AddUniform<string>("BlendState").DefaultValue = "AlphaBlend";
            // Before the other effects, since they sit on the walls.
            ps.Parameters.AddUniform<int>("DrawOrder").DefaultValue = -1;

            return ps;
        }
    }
}
