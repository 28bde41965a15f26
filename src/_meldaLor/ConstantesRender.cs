using Microsoft.Xna.Framework;

namespace _meldaLor
{
    /// <summary>
    /// Constantes para colocar los efectos del render.
    /// </summary>
    public static class ConstantesRender
    {
        public static float GetPI { get { return MathHelper.Pi; } }
    }
}
