// Stand-in for DigitalRune.Geometry.Shapes.Triangle and DigitalRune.Geometry.Meshes.TriangleMesh (DigitalRune Geometry).
using System;
using System.Collections.Generic;
using DigitalRune.Geometry.Shapes;
using DigitalRune.Mathematics.Algebra;

namespace DigitalRune.Geometry.Shapes
{
  public struct Triangle
  {
    public Vector3F Vertex0;
    public Vector3F Vertex1;
    public Vector3F Vertex2;

    public Triangle(Vector3F vertex0, Vector3F vertex1, Vector3F vertex2)
    {
      Vertex0 = vertex0; Vertex1 = vertex1; Vertex2 = vertex2;
    }
  }
}

namespace DigitalRune.Geometry.Meshes
{
  public class TriangleMesh
  {
    /// <summary>
    /// Internal in this stub, so code outside the assembly cannot read or change the vertex and
    /// index lists, unlike DigitalRune, whose TriangleMesh exposes Vertices and Indices as public
    /// lists.
    /// </summary>
    internal List<Vector3F> Vertices { get; private set; }
    internal List<int> Indices { get; private set; }

    public TriangleMesh()
    {
      Vertices = new List<Vector3F>();
      Indices = new List<int>();
    }

    public int NumberOfTriangles { get { return Indices.Count / 3; } }

    public void Add(Triangle triangle)
    {
      int i = Vertices.Count;
      Vertices.Add(triangle.Vertex0);
      Vertices.Add(triangle.Vertex1);
      Vertices.Add(triangle.Vertex2);
      Indices.Add(i); Indices.Add(i + 1); Indices.Add(i + 2);
    }

    public Triangle GetTriangle(int index)
    {
      return new Triangle(Vertices[Indices[index * 3]], Vertices[Indices[index * 3 + 1]], Vertices[Indices[index * 3 + 2]]);
    }

    public void Transform(Matrix44F matrix)
    {
      for (int i = 0; i < Vertices.Count; i++)
        Vertices[i] = matrix.TransformPosition(Vertices[i]);
    }

    /// <summary>
    /// Normals for the three corners of each triangle (index triangle * 3 + corner). A corner averages the
    /// normals of the triangles that share its position and whose normals lie within angleLimit of its own.
    /// </summary>
    public Vector3F[] ComputeNormals(bool useWeightedAverage, float angleLimit)
    {
      int count = NumberOfTriangles;
      var faceNormals = new Vector3F[count];
      var areas = new float[count];
      for (int i = 0; i < count; i++)
      {
        Triangle t = GetTriangle(i);
        Vector3F n = Vector3F.Cross(t.Vertex1 - t.Vertex0, t.Vertex2 - t.Vertex0);
        areas[i] = n.Length;
        n.TryNormalize();
        faceNormals[i] = n;
      }

      var byPosition = new Dictionary<Vector3F, List<int>>();
      for (int i = 0; i < count * 3; i++)
      {
        Vector3F p = Vertices[Indices[i]];
        List<int> list;
        if (!byPosition.TryGetValue(p, out list))
          byPosition[p] = list = new List<int>();
        list.Add(i / 3);
      }

      float cosLimit = (float)Math.Cos(angleLimit);
      var normals = new Vector3F[count * 3];
      for (int i = 0; i < count * 3; i++)
      {
        int triangle = i / 3;
        Vector3F own = faceNormals[triangle];
        Vector3F sum = Vector3F.Zero;
        foreach (int other in byPosition[Vertices[Indices[i]]])
        {
          if (Vector3F.Dot(own, faceNormals[other]) >= cosLimit - 1e-6f)
            sum += faceNormals[other] * (useWeightedAverage ? areas[other] : 1);
        }
        normals[i] = sum.TryNormalize() ? sum : own;
      }
      return normals;
    }
  }
}
