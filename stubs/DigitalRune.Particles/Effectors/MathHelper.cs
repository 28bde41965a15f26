// Stand-in for DigitalRune.Mathematics.MathHelper.ToRadians (DigitalRune Mathematics). It lives here rather than in
// DigitalRune.Mathematics so that it does not clash with XNA's MathHelper in files that import both.
using System;

namespace DigitalRune.Particles.Effectors
{
  public static class MathHelper
  {
    public static float ToRadians(float degrees)
    {
      return degrees * (float)(Math.PI / 180);
    }
  }
}
