// Stand-in for DigitalRune.Particles.Effectors.StreamEmitter (DigitalRune Particles).
using System;
using DigitalRune.Particles;

namespace DigitalRune.Particles.Effectors
{
  /// <summary>Emits DefaultEmissionRate particles per second until EmissionLimit have been emitted (-1: no limit).</summary>
  public class StreamEmitter : ParticleEffector
  {
    private float _pending;
    private int _emitted;

    public StreamEmitter()
    {
      EmissionLimit = -1;
    }

    public float DefaultEmissionRate { get; set; }
    public int EmissionLimit { get; set; }

    // A particle counts as emitted even when the system is full and drops it.
    protected internal override void OnEmitParticles(TimeSpan deltaTime)
    {
      if (EmissionLimit >= 0 && _emitted >= EmissionLimit)
        return;

      _pending += DefaultEmissionRate * (float)deltaTime.TotalSeconds;
      int count = (int)_pending;
      _pending -= count;
      if (EmissionLimit >= 0)
        count = Math.Min(count, EmissionLimit - _emitted);
      if (count <= 0)
        return;

      _emitted += count;
      ParticleSystem.AddParticles(count, this);
    }

    protected internal override void OnReset()
    {
      _pending = 0;
      _emitted = 0;
    }
  }
}
