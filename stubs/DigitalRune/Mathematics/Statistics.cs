// Stand-in for DigitalRune.Mathematics.Statistics (DigitalRune Mathematics): RandomHelper and the distributions.
using System;
using DigitalRune.Mathematics.Algebra;

namespace DigitalRune.Mathematics.Statistics
{
  public static class RandomHelper
  {
    private static readonly Random _random = new Random();

    public static Random Random
    {
      get { return _random; }
    }

    /// <summary>A random integer in [min, max], both bounds included.</summary>
    public static int NextInteger(this Random random, int min, int max)
    {
      return random.Next(min, max + 1);
    }

    public static float NextFloat(this Random random, float min, float max)
    {
      return min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>A random unit vector, uniform over the sphere.</summary>
    internal static Vector3F NextUnitVector(Random random)
    {
      float z = random.NextFloat(-1, 1);
      float angle = random.NextFloat(0, ConstantsF.TwoPi);
      float r = (float)Math.Sqrt(Math.Max(0, 1 - z * z));
      return new Vector3F(r * (float)Math.Cos(angle), r * (float)Math.Sin(angle), z);
    }
  }

  public abstract class Distribution<T>
  {
    public abstract T Next(Random random);
  }

  public class UniformDistributionF : Distribution<float>
  {
    public float MinValue { get; set; }
    public float MaxValue { get; set; }

    public UniformDistributionF(float minValue, float maxValue) { MinValue = minValue; MaxValue = maxValue; }

    public override float Next(Random random)
    {
      return random.NextFloat(MinValue, MaxValue);
    }
  }

  /// <summary>Uniform integers in [MinValue, MaxValue], both bounds included.</summary>
  public class Int32UniformDistribution : Distribution<int>
  {
    public int MinValue { get; set; }
    public int MaxValue { get; set; }

    public Int32UniformDistribution(int minValue, int maxValue) { MinValue = minValue; MaxValue = maxValue; }

    public override int Next(Random random)
    {
      return random.NextInteger(MinValue, MaxValue);
    }
  }

  /// <summary>Points in a ring (InnerRadius to OuterRadius) in the x/y plane around the origin.</summary>
  public class CircleDistribution : Distribution<Vector3F>
  {
    public float InnerRadius { get; set; }
    public float OuterRadius { get; set; }
    public Vector3F Center { get; set; }

    public CircleDistribution() { InnerRadius = 0; OuterRadius = 1; }

    public override Vector3F Next(Random random)
    {
      float angle = random.NextFloat(0, ConstantsF.TwoPi);
      float inner2 = InnerRadius * InnerRadius, outer2 = OuterRadius * OuterRadius;
      float r = (float)Math.Sqrt(inner2 + (float)random.NextDouble() * (outer2 - inner2));
      return Center + new Vector3F(r * (float)Math.Cos(angle), r * (float)Math.Sin(angle), 0);
    }
  }

  /// <summary>Points in a spherical shell (InnerRadius to OuterRadius) around the origin.</summary>
  public class SphereDistribution : Distribution<Vector3F>
  {
    public float InnerRadius { get; set; }
    public float OuterRadius { get; set; }
    public Vector3F Center { get; set; }

    public SphereDistribution() { InnerRadius = 0; OuterRadius = 1; }

    public override Vector3F Next(Random random)
    {
      Vector3F direction = RandomHelper.NextUnitVector(random);
      float inner3 = InnerRadius * InnerRadius * InnerRadius, outer3 = OuterRadius * OuterRadius * OuterRadius;
      float r = (float)Math.Pow(inner3 + (float)random.NextDouble() * (outer3 - inner3), 1.0 / 3.0);
      return Center + direction * r;
    }
  }

  /// <summary>Unit directions within Deviation (radians) of Direction.</summary>
  public class DirectionDistribution : Distribution<Vector3F>
  {
    public Vector3F Direction { get; set; }
    public float Deviation { get; set; }

    public DirectionDistribution() { Direction = Vector3F.Up; Deviation = ConstantsF.Pi; }

    public override Vector3F Next(Random random)
    {
      Vector3F axis = Direction;
      if (!axis.TryNormalize())
        axis = Vector3F.Up;
      float deviation = Math.Min(Math.Abs(Deviation), ConstantsF.Pi);
      // Uniform over the spherical cap of half-angle deviation.
      float cosTheta = 1 - (float)random.NextDouble() * (1 - (float)Math.Cos(deviation));
      float sinTheta = (float)Math.Sqrt(Math.Max(0, 1 - cosTheta * cosTheta));
      float phi = random.NextFloat(0, ConstantsF.TwoPi);
      Vector3F u = axis.Orthonormal1;
      Vector3F v = Vector3F.Cross(axis, u);
      return axis * cosTheta + (u * (float)Math.Cos(phi) + v * (float)Math.Sin(phi)) * sinTheta;
    }
  }
}
