// Stand-in for DigitalRune.Particles.Effectors LinearVelocityEffector, AngularVelocityEffector,
// LinearAccelerationEffector and SingleDampingEffector (DigitalRune Particles): per-update motion of the particles.
using System;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Particles;

namespace DigitalRune.Particles.Effectors
{
  /// <summary>Moves Position by Direction * LinearSpeed per second.</summary>
  public class LinearVelocityEffector : ParticleEffector
  {
    public LinearVelocityEffector()
    {
      PositionParameter = "Position";
      DirectionParameter = "Direction";
      SpeedParameter = "LinearSpeed";
    }

    public string PositionParameter { get; set; }
    public string DirectionParameter { get; set; }
    public string SpeedParameter { get; set; }

    protected internal override void OnUpdateParticles(TimeSpan deltaTime, int startIndex, int count)
    {
      var position = ParticleSystem.Parameters.Get<Vector3F>(PositionParameter);
      var direction = ParticleSystem.Parameters.Get<Vector3F>(DirectionParameter);
      var speed = ParticleSystem.Parameters.Get<float>(SpeedParameter);
      if (position == null || position.Values == null || direction == null || speed == null)
        return;

      float dt = (float)deltaTime.TotalSeconds;
      for (int k = 0; k < count; k++)
      {
        int i = Index(startIndex, k);
        position.Values[i] += direction.GetValue(i) * (speed.GetValue(i) * dt);
      }
    }
  }

  /// <summary>Turns Angle by AngularSpeed radians per second.</summary>
  public class AngularVelocityEffector : ParticleEffector
  {
    public AngularVelocityEffector()
    {
      AngleParameter = "Angle";
      SpeedParameter = "AngularSpeed";
    }

    public string AngleParameter { get; set; }
    public string SpeedParameter { get; set; }

    protected internal override void OnUpdateParticles(TimeSpan deltaTime, int startIndex, int count)
    {
      var angle = ParticleSystem.Parameters.Get<float>(AngleParameter);
      var speed = ParticleSystem.Parameters.Get<float>(SpeedParameter);
      if (angle == null || angle.Values == null || speed == null)
        return;

      float dt = (float)deltaTime.TotalSeconds;
      for (int k = 0; k < count; k++)
      {
        int i = Index(startIndex, k);
        angle.Values[i] += speed.GetValue(i) * dt;
      }
    }
  }

  /// <summary>
  /// Accelerates Position by the acceleration parameter: a particle of age t is displaced by a*t*t/2 since its
  /// birth (the age is NormalizedAge * Lifetime), on top of what the other effectors do.
  /// </summary>
  public class LinearAccelerationEffector : ParticleEffector
  {
    public LinearAccelerationEffector()
    {
      AccelerationParameter = "LinearAcceleration";
    }

    public string AccelerationParameter { get; set; }

    /// <summary>
    /// This stub moves Position itself by the change of a*t*t/2 over the step, reading the fixed
    /// name "Position"; DigitalRune's LinearAccelerationEffector instead changes the Direction and
    /// LinearSpeed parameters and leaves the movement to LinearVelocityEffector.
    /// </summary>
    protected internal override void OnUpdateParticles(TimeSpan deltaTime, int startIndex, int count)
    {
      var parameters = ParticleSystem.Parameters;
      var position = parameters.Get<Vector3F>("Position");
      var acceleration = parameters.Get<Vector3F>(AccelerationParameter);
      var age = parameters.Get<float>("NormalizedAge");
      var lifetime = parameters.Get<float>("Lifetime");
      if (position == null || position.Values == null || acceleration == null || lifetime == null)
        return;

      float dt = (float)deltaTime.TotalSeconds;
      for (int k = 0; k < count; k++)
      {
        int i = Index(startIndex, k);
        float t = age.Values[i] * lifetime.GetValue(i);
        float t0 = Math.Max(0, t - dt);
        position.Values[i] += acceleration.GetValue(i) * ((t * t - t0 * t0) / 2);
      }
    }
  }

  /// <summary>Damps ValueParameter: value *= exp(-Damping * dt).</summary>
  public class SingleDampingEffector : ParticleEffector
  {
    public SingleDampingEffector()
    {
      ValueParameter = "LinearSpeed";
      DampingParameter = "Damping";
    }

    public string ValueParameter { get; set; }
    public string DampingParameter { get; set; }

    protected internal override void OnUpdateParticles(TimeSpan deltaTime, int startIndex, int count)
    {
      var value = ParticleSystem.Parameters.Get<float>(ValueParameter);
      var damping = ParticleSystem.Parameters.Get<float>(DampingParameter);
      if (value == null || value.Values == null || damping == null)
        return;

      double dt = deltaTime.TotalSeconds;
      for (int k = 0; k < count; k++)
      {
        int i = Index(startIndex, k);
        value.Values[i] *= (float)Math.Exp(-damping.GetValue(i) * dt);
      }
    }
  }
}
