/*
 * Builds the vertex and index buffers of a 1x1 quad once, on the given GraphicsDevice. Callers
 * draw it as two triangles using the fixed counts exposed here, and Dispose frees both buffers.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _meldaLor
{
    /// <summary>
    /// Un quad de 1x1 centrado en el origen en el plano XY, compartido por todos los billboards.
    /// Billboard lo escala y lo orienta hacia la camara.
    /// </summary>
    public class BillboardResource
    {
        public VertexBuffer VertexBuffer { get; private set; }
        public IndexBuffer IndexBuffer { get; private set; }
        public BoundingSphere BoundingSphere { get; private set; }
        public PrimitiveType PrimitiveType { get { return PrimitiveType.TriangleList; } }
        public int PrimitiveCount { get { return 2; } }
        public int VertexBase { get { return 0; } }
        public int VertexRange { get { return 4; } }
        public int VertexStreamOffset { get { return 0; } }

        public BillboardResource(GraphicsDevice device)
        {
            VertexBuffer = new VertexBuffer(device, typeof(VertexPositionNormalTexture), 4, BufferUsage.WriteOnly);
            // Corners run top-left, top-right, bottom-right, bottom-left, with texture v growing
            // downward so the image is upright. All normals face +Z.
            VertexBuffer.SetData(new[]
            {
                new VertexPositionNormalTexture(new Vector3(-0.5f, 0.5f, 0), Vector3.Backward, new Vector2(0, 0)),
                new VertexPositionNormalTexture(new Vector3(0.5f, 0.5f, 0), Vector3.Backward, new Vector2(1, 0)),
                new VertexPositionNormalTexture(new Vector3(0.5f, -0.5f, 0), Vector3.Backward, new Vector2(1, 1)),
                new VertexPositionNormalTexture(new Vector3(-0.5f, -0.5f, 0), Vector3.Backward, new Vector2(0, 1))
            });
            IndexBuffer = new IndexBuffer(device, IndexElementSize.SixteenBits, 6, BufferUsage.WriteOnly);
            // Two triangles, 0-1-2 and 0-2-3, both wound clockwise as seen from +Z.
            IndexBuffer.SetData(new short[] { 0, 1, 2, 0, 2, 3 });
            // 0.7072 is just above the half-diagonal sqrt(0.5 * 0.5 + 0.5 * 0.5) ≈ 0.7071, so the
            // sphere encloses all four corners.
            BoundingSphere = new BoundingSphere(Vector3.Zero, 0.7072f);
        }

        public void Dispose()
        {
            VertexBuffer.Dispose();
            IndexBuffer.Dispose();
        }
    }
}
