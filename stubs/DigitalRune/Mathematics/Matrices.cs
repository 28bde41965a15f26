// Stand-in for DigitalRune.Mathematics.Algebra QuaternionF, Matrix33F and Matrix44F (DigitalRune Mathematics).
// Column vectors, right-handed rotations; Matrix33F is stored row by row (M01 = row 0, column 1).
using System;

namespace DigitalRune.Mathematics.Algebra
{
  public struct QuaternionF
  {
    public float W;
    public float X;
    public float Y;
    public float Z;

    public static readonly QuaternionF Identity = new QuaternionF(1, 0, 0, 0);

    public QuaternionF(float w, float x, float y, float z) { W = w; X = x; Y = y; Z = z; }

    internal float Modulus { get { return (float)Math.Sqrt(W * W + X * X + Y * Y + Z * Z); } }

    internal static QuaternionF CreateRotation(Vector3F axis, float angle)
    {
      axis.TryNormalize();
      float s = (float)Math.Sin(angle / 2);
      return new QuaternionF((float)Math.Cos(angle / 2), axis.X * s, axis.Y * s, axis.Z * s);
    }
    public static QuaternionF CreateRotationX(float angle) { return CreateRotation(Vector3F.UnitX, angle); }
    public static QuaternionF CreateRotationY(float angle) { return CreateRotation(Vector3F.UnitY, angle); }

    internal static QuaternionF CreateRotation(Matrix33F m)
    {
      QuaternionF q;
      float trace = m.M00 + m.M11 + m.M22;
      if (trace > 0)
      {
        float s = (float)Math.Sqrt(trace + 1) * 2;
        q = new QuaternionF(0.25f * s, (m.M21 - m.M12) / s, (m.M02 - m.M20) / s, (m.M10 - m.M01) / s);
      }
      else if (m.M00 > m.M11 && m.M00 > m.M22)
      {
        float s = (float)Math.Sqrt(1 + m.M00 - m.M11 - m.M22) * 2;
        q = new QuaternionF((m.M21 - m.M12) / s, 0.25f * s, (m.M01 + m.M10) / s, (m.M02 + m.M20) / s);
      }
      else if (m.M11 > m.M22)
      {
        float s = (float)Math.Sqrt(1 + m.M11 - m.M00 - m.M22) * 2;
        q = new QuaternionF((m.M02 - m.M20) / s, (m.M01 + m.M10) / s, 0.25f * s, (m.M12 + m.M21) / s);
      }
      else
      {
        float s = (float)Math.Sqrt(1 + m.M22 - m.M00 - m.M11) * 2;
        q = new QuaternionF((m.M10 - m.M01) / s, (m.M02 + m.M20) / s, (m.M12 + m.M21) / s, 0.25f * s);
      }
      q.TryNormalize();
      return q;
    }

    public bool TryNormalize()
    {
      float m = Modulus;
      if (m < 1e-20f || float.IsNaN(m))
        return false;
      W /= m; X /= m; Y /= m; Z /= m;
      return true;
    }

    public Vector3F Rotate(Vector3F v)
    {
      // v' = v + 2w(q x v) + 2 q x (q x v)
      Vector3F q = new Vector3F(X, Y, Z);
      Vector3F t = 2 * Vector3F.Cross(q, v);
      return v + W * t + Vector3F.Cross(q, t);
    }

    internal Matrix33F ToRotationMatrix33()
    {
      float xx = X * X, yy = Y * Y, zz = Z * Z, xy = X * Y, xz = X * Z, yz = Y * Z, wx = W * X, wy = W * Y, wz = W * Z;
      return new Matrix33F(
        1 - 2 * (yy + zz), 2 * (xy - wz), 2 * (xz + wy),
        2 * (xy + wz), 1 - 2 * (xx + zz), 2 * (yz - wx),
        2 * (xz - wy), 2 * (yz + wx), 1 - 2 * (xx + yy));
    }

    public static QuaternionF operator *(QuaternionF a, QuaternionF b)
    {
      return new QuaternionF(
        a.W * b.W - a.X * b.X - a.Y * b.Y - a.Z * b.Z,
        a.W * b.X + a.X * b.W + a.Y * b.Z - a.Z * b.Y,
        a.W * b.Y - a.X * b.Z + a.Y * b.W + a.Z * b.X,
        a.W * b.Z + a.X * b.Y - a.Y * b.X + a.Z * b.W);
    }
  }

  public struct Matrix33F
  {
    public float M00, M01, M02;
    public float M10, M11, M12;
    public float M20, M21, M22;

    public static readonly Matrix33F Identity = new Matrix33F(1, 0, 0, 0, 1, 0, 0, 0, 1);

    public Matrix33F(float m00, float m01, float m02, float m10, float m11, float m12, float m20, float m21, float m22)
    {
      M00 = m00; M01 = m01; M02 = m02;
      M10 = m10; M11 = m11; M12 = m12;
      M20 = m20; M21 = m21; M22 = m22;
    }

    public static Matrix33F CreateRotationX(float angle)
    {
      float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
      return new Matrix33F(1, 0, 0, 0, c, -s, 0, s, c);
    }
    public static Matrix33F CreateRotationY(float angle)
    {
      float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
      return new Matrix33F(c, 0, s, 0, 1, 0, -s, 0, c);
    }

    public Vector3F GetRow(int index)
    {
      switch (index)
      {
        case 0: return new Vector3F(M00, M01, M02);
        case 1: return new Vector3F(M10, M11, M12);
        case 2: return new Vector3F(M20, M21, M22);
        default: throw new ArgumentOutOfRangeException("index");
      }
    }

    public Vector3F GetColumn(int index)
    {
      switch (index)
      {
        case 0: return new Vector3F(M00, M10, M20);
        case 1: return new Vector3F(M01, M11, M21);
        case 2: return new Vector3F(M02, M12, M22);
        default: throw new ArgumentOutOfRangeException("index");
      }
    }

    internal Matrix33F Transposed { get { return new Matrix33F(M00, M10, M20, M01, M11, M21, M02, M12, M22); } }

    public static Vector3F operator *(Matrix33F m, Vector3F v)
    {
      return new Vector3F(m.M00 * v.X + m.M01 * v.Y + m.M02 * v.Z,
                          m.M10 * v.X + m.M11 * v.Y + m.M12 * v.Z,
                          m.M20 * v.X + m.M21 * v.Y + m.M22 * v.Z);
    }
  }

  public struct Matrix44F
  {
    public float M00, M01, M02, M03;
    public float M10, M11, M12, M13;
    public float M20, M21, M22, M23;
    public float M30, M31, M32, M33;

    public static Matrix44F CreateScale(Vector3F s)
    {
      return new Matrix44F { M00 = s.X, M11 = s.Y, M22 = s.Z, M33 = 1 };
    }

    internal Vector3F TransformPosition(Vector3F p)
    {
      float w = M30 * p.X + M31 * p.Y + M32 * p.Z + M33;
      Vector3F r = new Vector3F(M00 * p.X + M01 * p.Y + M02 * p.Z + M03,
                                M10 * p.X + M11 * p.Y + M12 * p.Z + M13,
                                M20 * p.X + M21 * p.Y + M22 * p.Z + M23);
      return w != 1 && w != 0 ? r / w : r;
    }
  }
}
