/*
 * Builds a GPU vertex buffer once from the triangle mesh of a DigitalRune geometric object, then
 * draws it with a BasicEffect at any pose and colour. LoadContent must run before Draw, because
 * Draw binds _vertexBuffer and draws _numberOfTriangles, which only LoadContent sets. The mesh is
 * written as an unindexed triangle list, three vertices per triangle, each with its own normal and
 * a zero texture coordinate.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DigitalRune.Mathematics;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Geometry;
using DigitalRune.Geometry.Meshes;
using DigitalRune.Geometry.Shapes;

namespace _meldaLor
{
    public class DrawableShape
    {
        VertexBuffer _vertexBuffer;
        int _numberOfTriangles;


        public void LoadContent(GraphicsDevice graphicsDevice, IGeometricObject geometricObject)
        {

            TriangleMesh mesh;

            mesh = geometricObject.Shape.GetMesh(0.01f, 3);

            // The object's scale is baked into the vertices here because Draw's world matrix comes
            // only from a Pose, which carries position and orientation but no scale.
            if (geometricObject.Scale != Vector3F.One)
                mesh.Transform(Matrix44F.CreateScale(geometricObject.Scale));

            _numberOfTriangles = mesh.NumberOfTriangles;
            VertexPositionNormalTexture[] vertices = new VertexPositionNormalTexture[mesh.NumberOfTriangles * 3];

            // Create vertices with normals.
            Vector3F[] normals = mesh.ComputeNormals(false, Microsoft.Xna.Framework.MathHelper.ToRadians(70));
            // ComputeNormals returns one normal per triangle corner, so corner k of triangle i
            // reads normals[i * 3 + k].
            for (int i = 0; i < _numberOfTriangles; i++)
            {
                Triangle triangle = mesh.GetTriangle(i);
                vertices[i * 3 + 0] = new VertexPositionNormalTexture((Vector3)triangle.Vertex0, (Vector3)normals[i * 3 + 0], Vector2.Zero);
                // Corners 1 and 2 are swapped, which reverses each triangle's winding. Each
                // swapped vertex still takes the normal of its own corner, so shading is
                // unchanged.
                vertices[i * 3 + 1] = new VertexPositionNormalTexture((Vector3)triangle.Vertex2, (Vector3)normals[i * 3 + 2], Vector2.Zero);
                vertices[i * 3 + 2] = new VertexPositionNormalTexture((Vector3)triangle.Vertex1, (Vector3)normals[i * 3 + 1], Vector2.Zero);
            }

            // Create vertex buffer.
            _vertexBuffer = new VertexBuffer(graphicsDevice, vertices[0].GetType(), vertices.Length, BufferUsage.None);
            _vertexBuffer.SetData(vertices);
        }


        public void Draw(GraphicsDevice graphicsDevice, BasicEffect effect, Pose pose, Color color)
        {
            graphicsDevice.SetVertexBuffer(_vertexBuffer);

            // Update effect parameters.
            effect.World = (Matrix)pose;
            effect.DiffuseColor = color.ToVector3();

            // Draw.
            foreach (var pass in effect.CurrentTechnique.Passes)
            {
                pass.Apply();
                // The count passed here is triangles, not vertices, drawn from vertex 0 of the
                // buffer set above.
                graphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, _numberOfTriangles);
            }
        }
    }
}
