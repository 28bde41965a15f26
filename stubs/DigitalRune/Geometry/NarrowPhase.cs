// Part of the DigitalRune.Geometry.Collisions stand-in (DigitalRune Geometry): contact computation between two
// collision objects from their current poses (rays, spheres, capsules and boxes).
using System;
using System.Collections.Generic;
using DigitalRune.Geometry.Shapes;
using DigitalRune.Mathematics.Algebra;

namespace DigitalRune.Geometry.Collisions
{
  internal static class NarrowPhase
  {
    private enum Kind { None, Segment, Box, Ray }

    /// <summary>A shape placed in world space. Spheres and capsules are a segment core (A-B) plus a radius.</summary>
    private struct Placed
    {
      public Kind Kind;
      public Pose Pose;
      public Shape Shape;
      public Vector3F A, B;
      public float Radius;
      public Vector3F Half;
      public Vector3F Center;
      public float Bound;
    }

    /// <summary>
    /// Only spheres, capsules, boxes and rays are placed here; any other shape keeps Kind.None, so
    /// Compute returns null for it. DigitalRune's collision detection also computes contacts for
    /// its other shapes, such as planes and triangle meshes.
    /// </summary>
    private static Placed Place(IGeometricObject geometricObject)
    {
      var p = new Placed { Pose = geometricObject.Pose, Shape = geometricObject.Shape };
      Vector3F s = geometricObject.Scale;
      if (s == Vector3F.Zero)
        s = Vector3F.One;
      float horizontal = Math.Max(Math.Abs(s.X), Math.Abs(s.Z));
      p.Center = p.Pose.Position;
      if (p.Shape is SphereShape)
      {
        p.Kind = Kind.Segment;
        p.A = p.B = p.Pose.Position;
        p.Radius = ((SphereShape)p.Shape).Radius * Math.Max(horizontal, Math.Abs(s.Y));
        p.Bound = p.Radius;
      }
      else if (p.Shape is CapsuleShape)
      {
        var capsule = (CapsuleShape)p.Shape;
        p.Kind = Kind.Segment;
        p.Radius = capsule.Radius * horizontal;
        Vector3F axis = p.Pose.ToWorldDirection(Vector3F.UnitY) * (Math.Max(0, capsule.Height * Math.Abs(s.Y) / 2 - p.Radius));
        p.A = p.Pose.Position - axis;
        p.B = p.Pose.Position + axis;
        p.Bound = axis.Length + p.Radius;
      }
      else if (p.Shape is BoxShape)
      {
        p.Kind = Kind.Box;
        p.Half = ((BoxShape)p.Shape).HalfExtent * Vector3F.Absolute(s);
        p.Bound = p.Half.Length;
      }
      else if (p.Shape is RayShape)
      {
        var ray = (RayShape)p.Shape;
        p.Kind = Kind.Ray;
        p.A = p.Pose.ToWorldPosition(ray.Origin);
        p.B = p.A + p.Pose.ToWorldDirection(ray.Direction) * ray.Length;
        p.Center = (p.A + p.B) / 2;
        p.Bound = ray.Length / 2;
      }
      return p;
    }

    public static ContactSet Compute(CollisionObject objectA, CollisionObject objectB)
    {
      Placed a = Place(objectA.GeometricObject), b = Place(objectB.GeometricObject);
      if (a.Kind == Kind.None || b.Kind == Kind.None)
        return null;
      if ((a.Center - b.Center).Length > a.Bound + b.Bound + 1e-4f)
        return null;

      Vector3F position, normal;
      float depth;
      bool hit;
      if (a.Kind == Kind.Ray || b.Kind == Kind.Ray)
      {
        if (a.Kind == Kind.Ray && b.Kind == Kind.Ray)
          return null;
        bool rayIsA = a.Kind == Kind.Ray;
        hit = Ray(rayIsA ? a : b, rayIsA ? b : a, out position, out normal, out depth);
        if (hit && !rayIsA)
          normal = -normal;
      }
      else if (a.Kind > b.Kind)
      {
        hit = Solid(b, a, out position, out normal, out depth);
        normal = -normal;
      }
      else
      {
        hit = Solid(a, b, out position, out normal, out depth);
      }
      if (!hit)
        return null;

      var set = new ContactSet(objectA, objectB);
      var contact = new Contact { Position = position, Normal = normal, PenetrationDepth = depth };
      bool isRay = a.Kind == Kind.Ray || b.Kind == Kind.Ray;
      Vector3F onA = isRay ? position : contact.PositionAWorld, onB = isRay ? position : contact.PositionBWorld;
      contact.PositionALocal = objectA.GeometricObject.Pose.ToLocalPosition(onA);
      contact.PositionBLocal = objectB.GeometricObject.Pose.ToLocalPosition(onB);
      set.Add(contact);
      return set;
    }

    // Ray (a) against a solid (b). normal points from the ray into b (against b's surface normal); depth = hit distance.
    private static bool Ray(Placed ray, Placed b, out Vector3F position, out Vector3F normal, out float depth)
    {
      position = normal = Vector3F.Zero;
      depth = 0;
      Vector3F direction = ray.B - ray.A;
      float length = direction.Length;
      if (!direction.TryNormalize())
        return false;
      Vector3F origin = b.Pose.ToLocalPosition(ray.A), localDirection = b.Pose.ToLocalDirection(direction);
      float t;
      Vector3F n;
      bool hit;
      // Use the world-space segment form for spheres/capsules (scale applied) and the shape for the rest.
      if (b.Kind == Kind.Segment)
      {
        hit = RaySegmentCore(ray.A, direction, length, b, out t, out n);
        if (!hit) return false;
        position = ray.A + direction * t;
        normal = -n;
        depth = t;
        return true;
      }
      hit = new BoxShape(b.Half.X * 2, b.Half.Y * 2, b.Half.Z * 2).RayCast(origin, localDirection, length, out t, out n);
      if (!hit)
        return false;
      position = ray.A + direction * t;
      normal = -b.Pose.ToWorldDirection(n);
      depth = t;
      return true;
    }

    private static bool RaySegmentCore(Vector3F origin, Vector3F direction, float length, Placed b, out float t, out Vector3F normal)
    {
      Vector3F axis = b.B - b.A;
      float height = axis.Length;
      if (height < 1e-6f)
        return SphereShape.RaySphere(origin, direction, b.A, b.Radius, length, out t, out normal);
      axis /= height;
      // Work in a frame where the core runs along Y through the origin.
      Vector3F u = axis.Orthonormal1, w = Vector3F.Cross(u, axis);
      Vector3F center = (b.A + b.B) / 2;
      Func<Vector3F, Vector3F> toLocal = v => new Vector3F(Vector3F.Dot(v, u), Vector3F.Dot(v, axis), Vector3F.Dot(v, w));
      var capsule = new CapsuleShape(b.Radius, height + 2 * b.Radius);
      if (!capsule.RayCast(toLocal(origin - center), toLocal(direction), length, out t, out normal))
        return false;
      normal = u * normal.X + axis * normal.Y + w * normal.Z;
      return true;
    }

    // Two solids with a.Kind <= b.Kind (Segment < Box). normal points from a to b.
    private static bool Solid(Placed a, Placed b, out Vector3F position, out Vector3F normal, out float depth)
    {
      position = normal = Vector3F.Zero;
      depth = 0;
      if (a.Kind == Kind.Segment && b.Kind == Kind.Segment)
      {
        Vector3F pa, pb;
        ClosestPointsSegments(a.A, a.B, b.A, b.B, out pa, out pb);
        Vector3F d = pb - pa;
        float distance = d.Length;
        if (distance > a.Radius + b.Radius)
          return false;
        normal = distance > 1e-6f ? d / distance : Vector3F.UnitX;
        depth = a.Radius + b.Radius - distance;
        position = pa + normal * (a.Radius - depth / 2);
        return true;
      }
      // Segment core against a box: the closest point of the core.
      if (a.Kind == Kind.Segment)
        return SegmentConvex(a, p => BoxClosest(b, p), out position, out normal, out depth);
      return Sat(BoxVertices(a), BoxAxes(a), BoxVertices(b), BoxAxes(b), out position, out normal, out depth);
    }

    private static bool SegmentConvex(Placed a, Func<Vector3F, ConvexQuery> query, out Vector3F position, out Vector3F normal, out float depth)
    {
      // The signed distance to a convex set is convex along the segment: golden-section search for its minimum.
      float lo = 0, hi = 1;
      bool degenerate = (a.B - a.A).LengthSquared < 1e-12f;
      float tBest = 0;
      if (!degenerate)
      {
        const float g = 0.618034f;
        float x1 = hi - g * (hi - lo), x2 = lo + g * (hi - lo);
        float f1 = query(a.A + (a.B - a.A) * x1).Distance, f2 = query(a.A + (a.B - a.A) * x2).Distance;
        for (int i = 0; i < 40; i++)
        {
          if (f1 <= f2) { hi = x2; x2 = x1; f2 = f1; x1 = hi - g * (hi - lo); f1 = query(a.A + (a.B - a.A) * x1).Distance; }
          else { lo = x1; x1 = x2; f1 = f2; x2 = lo + g * (hi - lo); f2 = query(a.A + (a.B - a.A) * x2).Distance; }
        }
        tBest = (lo + hi) / 2;
        // The ends of the segment can be the minimum too.
        float fBest = query(a.A + (a.B - a.A) * tBest).Distance;
        if (query(a.A).Distance <= fBest) { tBest = 0; fBest = query(a.A).Distance; }
        if (query(a.B).Distance < fBest) tBest = 1;
      }
      Vector3F point = a.A + (a.B - a.A) * tBest;
      ConvexQuery result = query(point);
      position = normal = Vector3F.Zero;
      depth = 0;
      if (result.Distance > a.Radius)
        return false;
      normal = -result.Normal;           // from the segment (a) into the convex (b)
      depth = a.Radius - result.Distance;
      position = result.Closest - normal * (depth / 2);
      return true;
    }

    /// <summary>Closest point of a convex set to a point: the point on its surface, the outward normal there and
    /// the signed distance (negative inside).</summary>
    private struct ConvexQuery
    {
      public float Distance;
      public Vector3F Closest;
      public Vector3F Normal;
    }

    private static ConvexQuery BoxClosest(Placed box, Vector3F p)
    {
      Vector3F q = box.Pose.ToLocalPosition(p), h = box.Half;
      Vector3F c = Vector3F.Max(-h, Vector3F.Min(h, q));
      var result = new ConvexQuery();
      Vector3F d = q - c;
      float outside = d.Length;
      if (outside > 1e-7f)
      {
        result.Distance = outside;
        result.Closest = box.Pose.ToWorldPosition(c);
        result.Normal = box.Pose.ToWorldDirection(d / outside);
        return result;
      }
      // Inside: the nearest face.
      int axis = 0;
      float best = float.MaxValue, sign = 1;
      for (int i = 0; i < 3; i++)
      {
        float toPositive = h[i] - q[i], toNegative = q[i] + h[i];
        if (toPositive < best) { best = toPositive; axis = i; sign = 1; }
        if (toNegative < best) { best = toNegative; axis = i; sign = -1; }
      }
      c = q;
      c[axis] = sign * h[axis];
      Vector3F n = Vector3F.Zero;
      n[axis] = sign;
      result.Distance = -best;
      result.Closest = box.Pose.ToWorldPosition(c);
      result.Normal = box.Pose.ToWorldDirection(n);
      return result;
    }

    internal static void ClosestPointsSegments(Vector3F p1, Vector3F q1, Vector3F p2, Vector3F q2, out Vector3F c1, out Vector3F c2)
    {
      Vector3F d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
      float a = Vector3F.Dot(d1, d1), e = Vector3F.Dot(d2, d2), f = Vector3F.Dot(d2, r);
      float s, t;
      if (a <= 1e-12f && e <= 1e-12f)
      {
        s = t = 0;
      }
      else if (a <= 1e-12f)
      {
        s = 0;
        t = Clamp01(f / e);
      }
      else
      {
        float c = Vector3F.Dot(d1, r);
        if (e <= 1e-12f)
        {
          t = 0;
          s = Clamp01(-c / a);
        }
        else
        {
          float b = Vector3F.Dot(d1, d2), denominator = a * e - b * b;
          s = denominator > 1e-12f ? Clamp01((b * f - c * e) / denominator) : 0;
          t = (b * s + f) / e;
          if (t < 0) { t = 0; s = Clamp01(-c / a); }
          else if (t > 1) { t = 1; s = Clamp01((b - c) / a); }
        }
      }
      c1 = p1 + d1 * s;
      c2 = p2 + d2 * t;
    }

    private static float Clamp01(float x) { return x < 0 ? 0 : x > 1 ? 1 : x; }

    private static Vector3F[] BoxVertices(Placed box)
    {
      var vertices = new Vector3F[8];
      for (int i = 0; i < 8; i++)
        vertices[i] = box.Pose.ToWorldPosition(new Vector3F((i & 1) != 0 ? box.Half.X : -box.Half.X, (i & 2) != 0 ? box.Half.Y : -box.Half.Y, (i & 4) != 0 ? box.Half.Z : -box.Half.Z));
      return vertices;
    }

    private static Vector3F[] BoxAxes(Placed box)
    {
      return new[] { box.Pose.Orientation.GetColumn(0), box.Pose.Orientation.GetColumn(1), box.Pose.Orientation.GetColumn(2) };
    }

    /// <summary>
    /// Separating-axis test of two convex polytopes given by their vertices and edge/face directions (for a box the
    /// three axes serve as both). normal points from A to B; position is midway in the overlap.
    /// </summary>
    private static bool Sat(Vector3F[] verticesA, Vector3F[] axesA, Vector3F[] verticesB, Vector3F[] axesB,
                            out Vector3F position, out Vector3F normal, out float depth)
    {
      position = normal = Vector3F.Zero;
      depth = float.MaxValue;
      var candidates = new List<Vector3F>(axesA);
      candidates.AddRange(axesB);
      foreach (var ea in axesA)
        foreach (var eb in axesB)
          candidates.Add(Vector3F.Cross(ea, eb));
      foreach (var candidate in candidates)
      {
        Vector3F axis = candidate;
        if (axis.LengthSquared < 1e-10f || !axis.TryNormalize())
          continue;
        float minA, maxA, minB, maxB;
        Project(verticesA, axis, out minA, out maxA);
        Project(verticesB, axis, out minB, out maxB);
        float forward = maxA - minB, backward = maxB - minA;
        if (forward < 0 || backward < 0)
          return false;
        float overlap = Math.Min(forward, backward);
        if (overlap < depth)
        {
          depth = overlap;
          normal = forward <= backward ? axis : -axis;
        }
      }
      // Deepest vertex of B inside A, moved half the depth back towards A.
      Vector3F deepest = verticesB[0];
      float best = float.MaxValue;
      foreach (var v in verticesB)
      {
        float d = Vector3F.Dot(v, normal);
        if (d < best) { best = d; deepest = v; }
      }
      position = deepest + normal * (depth / 2);
      return true;
    }

    private static void Project(Vector3F[] vertices, Vector3F axis, out float min, out float max)
    {
      min = float.MaxValue;
      max = float.MinValue;
      foreach (var v in vertices)
      {
        float d = Vector3F.Dot(v, axis);
        if (d < min) min = d;
        if (d > max) max = d;
      }
    }
  }
}
