// Stand-in for DigitalRune.Mathematics.Algebra Vector2F/Vector3F and ConstantsF (DigitalRune Mathematics).
// ConstantsF lives in Algebra (not in DigitalRune.Mathematics) so every file of the game that uses it sees it.
using System;
using XnaVector2 = Microsoft.Xna.Framework.Vector2;
using XnaVector3 = Microsoft.Xna.Framework.Vector3;

namespace DigitalRune.Mathematics.Algebra
{
  public static class ConstantsF
  {
    /// <summary>
    /// Only three constants are defined in this stub; DigitalRune's ConstantsF has more.
    /// </summary>
    public const float Pi = (float)Math.PI;
    public const float TwoPi = (float)(2 * Math.PI);
    public const float PiOver2 = (float)(Math.PI / 2);
  }

  /// <summary>
  /// This Vector2F has only its fields, a constructor and ToXna, while DigitalRune's Vector2F also
  /// has arithmetic operators, Length and normalization.
  /// </summary>
  public struct Vector2F
  {
    public float X;
    public float Y;

    public Vector2F(float x, float y) { X = x; Y = y; }

    public XnaVector2 ToXna() { return new XnaVector2(X, Y); }
  }

  public struct Vector3F : IEquatable<Vector3F>
  {
    public float X;
    public float Y;
    public float Z;

    public static readonly Vector3F Zero = new Vector3F(0, 0, 0);
    public static readonly Vector3F One = new Vector3F(1, 1, 1);
    public static readonly Vector3F UnitX = new Vector3F(1, 0, 0);
    public static readonly Vector3F UnitY = new Vector3F(0, 1, 0);
    public static readonly Vector3F UnitZ = new Vector3F(0, 0, 1);
    public static readonly Vector3F Up = new Vector3F(0, 1, 0);
    public static readonly Vector3F Down = new Vector3F(0, -1, 0);
    public static readonly Vector3F Forward = new Vector3F(0, 0, -1);
    public static readonly Vector3F Backward = new Vector3F(0, 0, 1);

    public Vector3F(float x, float y, float z) { X = x; Y = y; Z = z; }

    public float Length { get { return (float)Math.Sqrt(X * X + Y * Y + Z * Z); } }
    public float LengthSquared { get { return X * X + Y * Y + Z * Z; } }

    public Vector3F Normalized
    {
      get { Vector3F v = this; v.Normalize(); return v; }
    }

    public void Normalize()
    {
      float length = Length;
      if (length == 0)
        throw new DivideByZeroException("Cannot normalize a vector with length 0.");
      X /= length; Y /= length; Z /= length;
    }

    public bool TryNormalize()
    {
      float length = Length;
      if (length < 1e-20f || float.IsNaN(length))
        return false;
      X /= length; Y /= length; Z /= length;
      return true;
    }

    internal float this[int index]
    {
      get { return index == 0 ? X : index == 1 ? Y : index == 2 ? Z : throw new ArgumentOutOfRangeException("index"); }
      set
      {
        if (index == 0) X = value;
        else if (index == 1) Y = value;
        else if (index == 2) Z = value;
        else throw new ArgumentOutOfRangeException("index");
      }
    }

    public static float Dot(Vector3F a, Vector3F b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }
    public static Vector3F Cross(Vector3F a, Vector3F b)
    {
      return new Vector3F(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
    }
    internal static Vector3F Min(Vector3F a, Vector3F b) { return new Vector3F(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z)); }
    internal static Vector3F Max(Vector3F a, Vector3F b) { return new Vector3F(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z)); }
    internal static Vector3F Absolute(Vector3F a) { return new Vector3F(Math.Abs(a.X), Math.Abs(a.Y), Math.Abs(a.Z)); }

    /// <summary>Any unit vector orthogonal to this vector.</summary>
    internal Vector3F Orthonormal1
    {
      get
      {
        Vector3F v = Math.Abs(X) < 0.9f ? Cross(this, UnitX) : Cross(this, UnitY);
        v.TryNormalize();
        return v;
      }
    }

    public XnaVector3 ToXna() { return new XnaVector3(X, Y, Z); }
    public static explicit operator XnaVector3(Vector3F v) { return new XnaVector3(v.X, v.Y, v.Z); }
    public static explicit operator Vector3F(XnaVector3 v) { return new Vector3F(v.X, v.Y, v.Z); }

    public static Vector3F operator +(Vector3F a, Vector3F b) { return new Vector3F(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
    public static Vector3F operator -(Vector3F a, Vector3F b) { return new Vector3F(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
    public static Vector3F operator -(Vector3F a) { return new Vector3F(-a.X, -a.Y, -a.Z); }
    public static Vector3F operator *(Vector3F a, float s) { return new Vector3F(a.X * s, a.Y * s, a.Z * s); }
    public static Vector3F operator *(float s, Vector3F a) { return new Vector3F(a.X * s, a.Y * s, a.Z * s); }
    public static Vector3F operator *(Vector3F a, Vector3F b) { return new Vector3F(a.X * b.X, a.Y * b.Y, a.Z * b.Z); }
    public static Vector3F operator /(Vector3F a, float s) { return new Vector3F(a.X / s, a.Y / s, a.Z / s); }
    public static bool operator ==(Vector3F a, Vector3F b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
    public static bool operator !=(Vector3F a, Vector3F b) { return !(a == b); }
    public bool Equals(Vector3F other) { return this == other; }
    public override bool Equals(object obj) { return obj is Vector3F && this == (Vector3F)obj; }
    public override int GetHashCode() { return HashCode.Combine(X, Y, Z); }
  }
}
