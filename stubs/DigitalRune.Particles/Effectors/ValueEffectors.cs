// Stand-in for DigitalRune.Particles.Effectors SingleFadeEffector and SingleLerpEffector (DigitalRune Particles):
// a float parameter set from the particle's age, at birth and on every update.
using System;
using DigitalRune.Particles;

namespace DigitalRune.Particles.Effectors
{
  public abstract class SingleValueEffector : ParticleEffector
  {
    public string ValueParameter { get; set; }

    internal abstract float Compute(ParticleParameterCollection parameters, int index);

    protected internal override void OnInitializeParticles(int startIndex, int count, object emitter)
    {
      Apply(startIndex, count);
    }

    protected internal override void OnUpdateParticles(TimeSpan deltaTime, int startIndex, int count)
    {
      Apply(startIndex, count);
    }

    private void Apply(int startIndex, int count)
    {
      var parameters = ParticleSystem.Parameters;
      var value = parameters.Get<float>(ValueParameter);
      if (value == null || value.Values == null)
        return;

      for (int k = 0; k < count; k++)
      {
        int i = Index(startIndex, k);
        value.Values[i] = Compute(parameters, i);
      }
    }

    internal static float Read(ParticleParameterCollection parameters, string name, int index, float missing)
    {
      var parameter = parameters.Get<float>(name);
      return parameter != null ? parameter.GetValue(index) : missing;
    }
  }

  /// <summary>
  /// Value = target (TargetValueParameter, 1 without one) times a factor of the time (TimeParameter): 0 before
  /// FadeInStart, rising to 1 at FadeInEnd, 1 until FadeOutStart, falling to 0 at FadeOutEnd.
  /// </summary>
  public class SingleFadeEffector : SingleValueEffector
  {
    public SingleFadeEffector()
    {
      ValueParameter = "Alpha";
      TimeParameter = "NormalizedAge";
      FadeOutStart = 1;
      FadeOutEnd = 1;
    }

    public string TargetValueParameter { get; set; }
    public string TimeParameter { get; set; }
    public float FadeInStart { get; set; }
    public float FadeInEnd { get; set; }
    public float FadeOutStart { get; set; }
    public float FadeOutEnd { get; set; }

    internal override float Compute(ParticleParameterCollection parameters, int index)
    {
      float time = Read(parameters, TimeParameter, index, 0);
      float factor;
      if (time < FadeInStart)
        factor = 0;
      else if (time < FadeInEnd)
        factor = (time - FadeInStart) / (FadeInEnd - FadeInStart);
      else if (time <= FadeOutStart)
        factor = 1;
      else if (time < FadeOutEnd)
        factor = 1 - (time - FadeOutStart) / (FadeOutEnd - FadeOutStart);
      else
        factor = 0;
      return Read(parameters, TargetValueParameter, index, 1) * factor;
    }
  }

  /// <summary>Value = Start + (End - Start) * Factor (FactorParameter, NormalizedAge by default).</summary>
  public class SingleLerpEffector : SingleValueEffector
  {
    public SingleLerpEffector()
    {
      FactorParameter = "NormalizedAge";
    }

    public string StartParameter { get; set; }
    public string EndParameter { get; set; }
    public string FactorParameter { get; set; }

    internal override float Compute(ParticleParameterCollection parameters, int index)
    {
      float start = Read(parameters, StartParameter, index, 0);
      float end = Read(parameters, EndParameter, index, 0);
      return start + (end - start) * Read(parameters, FactorParameter, index, 0);
    }
  }
}
