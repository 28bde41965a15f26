// Part of the DigitalRune.Physics stand-in: conversions between the DigitalRune stand-in types and Jitter2.
using Jitter2.LinearMath;
using DigitalRune.Mathematics.Algebra;

namespace DigitalRune.Physics
{
  internal static class JitterConvert
  {
    public static JVector ToJ(Vector3F v) { return new JVector(v.X, v.Y, v.Z); }
    public static Vector3F ToF(JVector v) { return new Vector3F(v.X, v.Y, v.Z); }
    public static JQuaternion ToJ(QuaternionF q) { return new JQuaternion(q.X, q.Y, q.Z, q.W); }
    public static QuaternionF ToF(JQuaternion q) { return new QuaternionF(q.W, q.X, q.Y, q.Z); }
  }
}
