// Stand-in for DigitalRune.Particles.Effectors StartPositionEffector, StartDirectionEffector and StartValueEffector<T>
// (DigitalRune Particles): they set a varying parameter of each new particle.
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Mathematics.Statistics;
using DigitalRune.Particles;

namespace DigitalRune.Particles.Effectors
{
  /// <summary>Sets Parameter of each new particle to a value of Distribution, or to DefaultValue without one.</summary>
  public class StartValueEffector<T> : ParticleEffector
  {
    public string Parameter { get; set; }
    public Distribution<T> Distribution { get; set; }
    public T DefaultValue { get; set; }

    protected internal override void OnInitializeParticles(int startIndex, int count, object emitter)
    {
      var parameter = ParticleSystem.Parameters.Get<T>(Parameter);
      if (parameter == null || parameter.Values == null)
        return;

      for (int k = 0; k < count; k++)
        parameter.Values[Index(startIndex, k)] = Transform(Distribution != null ? Distribution.Next(ParticleSystem.Random) : DefaultValue);
    }

    internal virtual T Transform(T value)
    {
      return value;
    }
  }

  /// <summary>Start position; in the World reference frame it is taken from local to world space by the system's pose.</summary>
  public class StartPositionEffector : StartValueEffector<Vector3F>
  {
    public StartPositionEffector()
    {
      Parameter = "Position";
    }

    internal override Vector3F Transform(Vector3F value)
    {
      return ParticleSystem.ToWorldPosition(value);
    }
  }

  /// <summary>Start direction; in the World reference frame it is rotated by the system's pose.</summary>
  public class StartDirectionEffector : StartValueEffector<Vector3F>
  {
    public StartDirectionEffector()
    {
      Parameter = "Direction";
    }

    internal override Vector3F Transform(Vector3F value)
    {
      return ParticleSystem.ToWorldDirection(value);
    }
  }
}
