// Stand-in for DigitalRune.Geometry.Shapes (DigitalRune Geometry): Shape, BoxShape, SphereShape, CapsuleShape and
// RayShape. Each shape is centred on its local origin; capsules lie along local Y.
using System;
using DigitalRune.Geometry.Meshes;
using DigitalRune.Mathematics.Algebra;

namespace DigitalRune.Geometry.Shapes
{
  public abstract class Shape
  {
    /// <summary>A triangle mesh that approximates the surface (the arguments only tune curved shapes).</summary>
    public TriangleMesh GetMesh(float absoluteDistanceThreshold, int iterationLimit)
    {
      var mesh = new TriangleMesh();
      BuildMesh(mesh, Math.Max(1, iterationLimit));
      return mesh;
    }

    internal abstract void BuildMesh(TriangleMesh mesh, int detail);

    internal virtual float Volume { get { return 0; } }

    /// <summary>Local ray cast with a unit direction; a ray that starts inside hits at t = 0.</summary>
    internal virtual bool RayCast(Vector3F origin, Vector3F direction, float maxLength, out float t, out Vector3F normal)
    {
      t = 0;
      normal = Vector3F.Zero;
      return false;
    }

    internal static void AddSphereMesh(TriangleMesh mesh, float radius, float halfLength, int detail)
    {
      // A UV sphere split at the equator; the two halves are moved apart by halfLength (0 for a sphere).
      int slices = 8 * detail, stacks = 4 * detail;
      Func<int, int, Vector3F> point = (i, j) =>
      {
        double theta = Math.PI * j / stacks, phi = 2 * Math.PI * i / slices;
        var p = new Vector3F((float)(Math.Sin(theta) * Math.Cos(phi)), (float)Math.Cos(theta), (float)(Math.Sin(theta) * Math.Sin(phi))) * radius;
        p.Y += j <= stacks / 2 ? halfLength : -halfLength;
        return p;
      };
      for (int j = 0; j < stacks; j++)
      {
        for (int i = 0; i < slices; i++)
        {
          Vector3F a = point(i, j), b = point(i + 1, j), c = point(i + 1, j + 1), d = point(i, j + 1);
          if (j == stacks / 2 && halfLength > 0)
          {
            // Cylinder band between the two half-spheres.
            Vector3F a2 = a, b2 = b;
            a2.Y -= 2 * halfLength; b2.Y -= 2 * halfLength;
            mesh.Add(new Triangle(a, b, b2));
            mesh.Add(new Triangle(a, b2, a2));
            a = a2; b = b2;
          }
          if (j > 0)
            mesh.Add(new Triangle(a, b, c));
          if (j < stacks - 1)
            mesh.Add(new Triangle(a, c, d));
        }
      }
    }
  }

  public class BoxShape : Shape
  {
    public float WidthX { get; set; }
    public float WidthY { get; set; }
    public float WidthZ { get; set; }

    public BoxShape(float widthX, float widthY, float widthZ) { WidthX = widthX; WidthY = widthY; WidthZ = widthZ; }
    internal Vector3F HalfExtent { get { return new Vector3F(WidthX / 2, WidthY / 2, WidthZ / 2); } }
    internal override float Volume { get { return WidthX * WidthY * WidthZ; } }

    internal override bool RayCast(Vector3F origin, Vector3F direction, float maxLength, out float t, out Vector3F normal)
    {
      Vector3F h = HalfExtent;
      float tMin = 0, tMax = maxLength;
      int axis = -1;
      float sign = 0;
      for (int i = 0; i < 3; i++)
      {
        float o = origin[i], d = direction[i], e = h[i];
        if (Math.Abs(d) < 1e-12f)
        {
          if (o < -e || o > e) { t = 0; normal = Vector3F.Zero; return false; }
          continue;
        }
        float t1 = (-e - o) / d, t2 = (e - o) / d, s = -1;
        if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1; }
        if (t1 > tMin) { tMin = t1; axis = i; sign = s; }
        if (t2 < tMax) tMax = t2;
        if (tMin > tMax) { t = 0; normal = Vector3F.Zero; return false; }
      }
      t = tMin;
      normal = Vector3F.Zero;
      if (axis >= 0)
        normal[axis] = sign;
      else
        normal = -direction;
      return true;
    }

    internal override void BuildMesh(TriangleMesh mesh, int detail)
    {
      Vector3F h = HalfExtent;
      Func<int, Vector3F> corner = i => new Vector3F((i & 1) != 0 ? h.X : -h.X, (i & 2) != 0 ? h.Y : -h.Y, (i & 4) != 0 ? h.Z : -h.Z);
      int[] faces = { 0, 2, 3, 1, 4, 5, 7, 6, 0, 1, 5, 4, 2, 6, 7, 3, 0, 4, 6, 2, 1, 3, 7, 5 };
      for (int f = 0; f < 6; f++)
      {
        Vector3F a = corner(faces[f * 4]), b = corner(faces[f * 4 + 1]), c = corner(faces[f * 4 + 2]), d = corner(faces[f * 4 + 3]);
        mesh.Add(new Triangle(a, b, c));
        mesh.Add(new Triangle(a, c, d));
      }
    }
  }

  public class SphereShape : Shape
  {
    public float Radius { get; set; }

    public SphereShape(float radius) { Radius = radius; }

    internal override float Volume { get { return 4f / 3f * ConstantsF.Pi * Radius * Radius * Radius; } }

    internal static bool RaySphere(Vector3F origin, Vector3F direction, Vector3F center, float radius, float maxLength, out float t, out Vector3F normal)
    {
      Vector3F m = origin - center;
      float c = Vector3F.Dot(m, m) - radius * radius;
      t = 0;
      normal = Vector3F.Zero;
      if (c <= 0)
      {
        normal = -direction;
        return true;
      }
      float b = Vector3F.Dot(m, direction);
      float disc = b * b - c;
      if (b > 0 || disc < 0)
        return false;
      t = -b - (float)Math.Sqrt(disc);
      if (t > maxLength)
        return false;
      normal = (m + direction * t) / radius;
      return true;
    }

    internal override void BuildMesh(TriangleMesh mesh, int detail) { AddSphereMesh(mesh, Radius, 0, detail); }
  }

  public class CapsuleShape : Shape
  {
    public float Radius { get; set; }
    /// <summary>Total height along local Y, both caps included.</summary>
    public float Height { get; set; }

    public CapsuleShape(float radius, float height) { Radius = radius; Height = height; }

    internal float HalfLength { get { return Math.Max(0, Height / 2 - Radius); } }
    internal override float Volume
    {
      get { return ConstantsF.Pi * Radius * Radius * (2 * HalfLength + 4f / 3f * Radius); }
    }

    internal override bool RayCast(Vector3F origin, Vector3F direction, float maxLength, out float t, out Vector3F normal)
    {
      float r = Radius, h = HalfLength;
      bool hit = false;
      t = float.MaxValue;
      normal = Vector3F.Zero;
      // Ray start inside?
      Vector3F core = new Vector3F(0, Math.Max(-h, Math.Min(h, origin.Y)), 0);
      if ((origin - core).LengthSquared <= r * r)
      {
        t = 0;
        normal = -direction;
        return true;
      }
      // Cylinder part.
      float a = direction.X * direction.X + direction.Z * direction.Z;
      if (a > 1e-12f)
      {
        float b = origin.X * direction.X + origin.Z * direction.Z;
        float c = origin.X * origin.X + origin.Z * origin.Z - r * r;
        float disc = b * b - a * c;
        if (disc >= 0)
        {
          float tc = (-b - (float)Math.Sqrt(disc)) / a;
          float y = origin.Y + direction.Y * tc;
          if (tc >= 0 && tc <= maxLength && y >= -h && y <= h)
          {
            hit = true;
            t = tc;
            normal = new Vector3F(origin.X + direction.X * tc, 0, origin.Z + direction.Z * tc) / r;
          }
        }
      }
      // End caps.
      for (int i = -1; i <= 1; i += 2)
      {
        float ts;
        Vector3F ns;
        if (SphereShape.RaySphere(origin, direction, new Vector3F(0, i * h, 0), r, maxLength, out ts, out ns) && ts < t)
        {
          hit = true;
          t = ts;
          normal = ns;
        }
      }
      return hit;
    }

    internal override void BuildMesh(TriangleMesh mesh, int detail) { AddSphereMesh(mesh, Radius, HalfLength, detail); }
  }

  /// <summary>A ray from Origin along Direction for Length units, in the local space of its geometric object.</summary>
  public class RayShape : Shape
  {
    private Vector3F _direction;

    public Vector3F Origin { get; set; }
    public float Length { get; set; }
    public bool StopsAtFirstHit { get; set; }

    public Vector3F Direction
    {
      get { return _direction; }
      set
      {
        Vector3F d = value;
        if (!d.TryNormalize())
          throw new ArgumentException("The ray direction must not be zero.");
        _direction = d;
      }
    }

    public RayShape(Vector3F origin, Vector3F direction, float length)
    {
      Origin = origin;
      Direction = direction;
      Length = length;
    }

    internal override void BuildMesh(TriangleMesh mesh, int detail)
    {
      Vector3F end = Origin + Direction * Length;
      mesh.Add(new Triangle(Origin, end, end));
    }
  }
}
