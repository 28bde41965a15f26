/*
 * Holds a named particle texture and its frames; the smoke system uses one as its shared Texture
 * parameter.
 */
namespace _meldaLor
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using DigitalRune.Mathematics.Algebra;

    public class ParticleTexture
    {
        public string Name { get; set; }
        public ParticleTextureFrame[] Frames { get; set; }
    }
}
