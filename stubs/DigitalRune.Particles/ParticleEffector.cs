// Stand-in for DigitalRune.Particles: ParticleEffector and its collection (DigitalRune Particles).
using System;
using System.Collections.ObjectModel;

namespace DigitalRune.Particles
{
  /// <summary>
  /// Works on the particles of its ParticleSystem. Particle ranges are given as a start slot and a count that wrap
  /// at MaxNumberOfParticles (see Index).
  /// </summary>
  public abstract class ParticleEffector
  {
    public ParticleSystem ParticleSystem { get; internal set; }

    /// <summary>Called for particles just added, after their varying values were set to the defaults.</summary>
    protected internal virtual void OnInitializeParticles(int startIndex, int count, object emitter) { }

    /// <summary>Called once per update for the live particles.</summary>
    protected internal virtual void OnUpdateParticles(TimeSpan deltaTime, int startIndex, int count) { }

    /// <summary>Called once per update after OnUpdateParticles; emitters add particles here.</summary>
    protected internal virtual void OnEmitParticles(TimeSpan deltaTime) { }

    protected internal virtual void OnReset() { }

    /// <summary>The slot of the k-th particle of a range starting at startIndex.</summary>
    protected int Index(int startIndex, int k)
    {
      return (startIndex + k) % ParticleSystem.MaxNumberOfParticles;
    }
  }

  public class ParticleEffectorCollection : Collection<ParticleEffector>
  {
    private readonly ParticleSystem _owner;

    internal ParticleEffectorCollection(ParticleSystem owner)
    {
      _owner = owner;
    }

    protected override void InsertItem(int index, ParticleEffector item)
    {
      base.InsertItem(index, item);
      item.ParticleSystem = _owner;
    }
  }
}
