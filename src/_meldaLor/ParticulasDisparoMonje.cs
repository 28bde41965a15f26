/*
 * Builds the monk-bullet glow. A stream emitter spawns particles at random points on a triangle
 * mesh, and each one moves off in a random unit direction at a speed from 0.2 to 0.6. Each
 * particle gets a random fixed rotation, shrinks over its life, and fades in and then out. Color,
 * texture and additive blending are uniforms read when the system is drawn. Positions are in the
 * mesh's own coordinates, because DistribucionMalla samples the mesh passed in here.
 */
using System;
using DigitalRune.Geometry.Meshes;
using DigitalRune.Geometry.Shapes;
using DigitalRune.Particles;
using DigitalRune.Particles.Effectors;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Mathematics.Statistics;

namespace _meldaLor
{
    /// <summary>
    /// Blue glow of the monk's magic bullet: particles are born on the surface of the bullet mesh
    /// and drift off it. humoZombis switches the system to the Local frame, so the glow follows
    /// the bullet's pose.
    /// </summary>
    public static class ParticulasDisparoMonje
    {
        public static ParticleSystem Create(TriangleMesh mesh)
        {
            var ps = new ParticleSystem
            {
                Name = "DisparoMonje",
                MaxNumberOfParticles = 200,
            };

            // 300 per second living 0.4 s keeps about 120 alive.
            ps.Parameters.AddUniform<float>("Lifetime").DefaultValue = 0.4f;
            // The cap of 200 is above the roughly 120 particles alive at once.
            ps.Effectors.Add(new StreamEmitter { DefaultEmissionRate = 300 });

            ps.Parameters.AddVarying<Vector3F>("Position");
            ps.Effectors.Add(new StartPositionEffector
            {
                Parameter = "Position",
                Distribution = new DistribucionMalla { Malla = mesh }
            });

            ps.Parameters.AddVarying<Vector3F>("Direction");
            // Inner and outer radius are both 1, so every start direction is a unit vector
            // pointing anywhere on the sphere.
            ps.Effectors.Add(new StartDirectionEffector
            {
                Parameter = "Direction",
                Distribution = new SphereDistribution { InnerRadius = 1, OuterRadius = 1 }
            });
            ps.Parameters.AddVarying<float>("LinearSpeed");
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "LinearSpeed",
                Distribution = new UniformDistributionF(0.2f, 0.6f)
            });
            // Each step moves Position along Direction by LinearSpeed; no effector changes the
            // speed, so particles drift at a constant rate.
            ps.Effectors.Add(new LinearVelocityEffector());

            ps.Parameters.AddVarying<float>("Angle");
            // The rotation is random from -pi to pi and has no angular speed, so each particle
            // keeps the angle it starts with.
            ps.Effectors.Add(new StartValueEffector<float>
            {
                Parameter = "Angle",
                Distribution = new UniformDistributionF(-ConstantsF.Pi, ConstantsF.Pi)
            });

            // Shrinks from 0.3 to 0.05 as it dies.
            ps.Parameters.AddUniform<float>("StartSize").DefaultValue = 0.3f;
            ps.Parameters.AddUniform<float>("EndSize").DefaultValue = 0.05f;
            ps.Parameters.AddVarying<float>("Size");
            ps.Effectors.Add(new SingleLerpEffector
            {
                ValueParameter = "Size",
                StartParameter = "StartSize",
                EndParameter = "EndSize"
            });

            ps.Parameters.AddVarying<float>("Alpha");
            // With the 0.4 s lifetime, alpha rises over the first 0.08 s, holds until 0.2 s, and
            // reaches zero at 0.4 s.
            ps.Effectors.Add(new SingleFadeEffector
            {
                ValueParameter = "Alpha",
                FadeInStart = 0,
                FadeInEnd = 0.2f,
                FadeOutStart = 0.5f,
                FadeOutEnd = 1,
            });

            // A bluish tint over the "Fire" texture; with additive blending it brightens whatever
            // lies behind it.
            ps.Parameters.AddUniform<Vector3F>("Color").DefaultValue = new Vector3F(0.3f, 0.4f, 1);
            ps.Parameters.AddUniform<string>("Texture").DefaultValue = "Fire";
            ps.Parameters.AddUniform<string>("BlendState").DefaultValue = "Additive";

            return ps;
        }

        /// <summary>A random point on a random triangle of the mesh (the origin if it has none).</summary>
        private class DistribucionMalla : Distribution<Vector3F>
        {
            /// <summary>
            /// The mesh passed to Create; sampled positions are in its coordinates.
            /// </summary>
            public TriangleMesh Malla;

            /// <summary>
            /// Picks a triangle by index, so small and large triangles are equally likely, then a
            /// point inside it from two random weights.
            /// </summary>
            public override Vector3F Next(Random random)
            {
                if (Malla == null || Malla.NumberOfTriangles == 0)
                    return Vector3F.Zero;

                Triangle t = Malla.GetTriangle(random.Next(Malla.NumberOfTriangles));
                float u = (float)random.NextDouble(), v = (float)random.NextDouble();
                // Weights that fall outside the triangle are reflected back inside; for example,
                // u=0.8 and v=0.6 become 0.2 and 0.4.
                if (u + v > 1)
                {
                    u = 1 - u;
                    v = 1 - v;
                }
                return t.Vertex0 + (t.Vertex1 - t.Vertex0) * u + (t.Vertex2 - t.Vertex0) * v;
            }
        }
    }
}
