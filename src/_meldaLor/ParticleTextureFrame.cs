/*
 * Holds one frame of a particle texture as four 2D vectors: the frame's two corners, a reference
 * point and a scale.
 */
using DigitalRune.Mathematics.Algebra;

namespace _meldaLor
{
    public struct ParticleTextureFrame
    {
        public Vector2F TopLeft;
        public Vector2F BottomRight;
        public Vector2F ReferencePoint;
        public Vector2F Scale;

        /// <summary>
        /// Covers the full 0 to 1 range on both axes, puts the reference point at the centre (0.5,
        /// 0.5) and leaves the scale at 1.
        /// </summary>
        public static readonly ParticleTextureFrame Default = new ParticleTextureFrame
        {
            TopLeft = new Vector2F(0.0f, 0.0f),
            BottomRight = new Vector2F(1.0f, 1.0f),
            ReferencePoint = new Vector2F(0.5f, 0.5f),
            Scale = new Vector2F(1f, 1f)
        };
    }
}
