// Stand-in for DigitalRune.Particles: the particle parameters (ParticleParameter<T>, ParticleParameterCollection).
using System;
using System.Collections.Generic;

namespace DigitalRune.Particles
{
  internal interface IParticleStorage
  {
    void Resize(int count);
    void Move(int from, int to);
    void SetDefault(int index);
  }

  /// <summary>A particle parameter. Uniform: one DefaultValue, Values is null. Varying: one value per particle slot.</summary>
  public class ParticleParameter<T> : IParticleStorage
  {
    public T DefaultValue { get; set; }
    /// <summary>Per-slot values (length MaxNumberOfParticles) of a varying parameter; null for a uniform one.</summary>
    public T[] Values { get; internal set; }

    /// <summary>Value of the particle in slot index: Values[index], or DefaultValue when uniform.</summary>
    public T GetValue(int index) { return Values != null ? Values[index] : DefaultValue; }

    internal void Allocate(int count) { Values = new T[count]; }
    void IParticleStorage.Resize(int count) { if (Values != null) Values = new T[count]; }
    void IParticleStorage.Move(int from, int to) { if (Values != null) Values[to] = Values[from]; }
    void IParticleStorage.SetDefault(int index) { if (Values != null) Values[index] = DefaultValue; }
  }

  public class ParticleParameterCollection
  {
    private readonly ParticleSystem _system;
    private readonly Dictionary<string, IParticleStorage> _parameters = new Dictionary<string, IParticleStorage>();

    internal ParticleParameterCollection(ParticleSystem system) { _system = system; }

    public ParticleParameter<T> AddUniform<T>(string name)
    {
      return GetOrAdd<T>(name);
    }

    /// <summary>Adds a varying parameter, or makes an existing uniform one varying.</summary>
    public ParticleParameter<T> AddVarying<T>(string name)
    {
      var p = GetOrAdd<T>(name);
      if (p.Values == null)
        p.Allocate(_system.MaxNumberOfParticles);
      return p;
    }

    /// <summary>The parameter with this name and value type, or null.</summary>
    public ParticleParameter<T> Get<T>(string name)
    {
      IParticleStorage p;
      if (name != null && _parameters.TryGetValue(name, out p))
        return p as ParticleParameter<T>;
      return null;
    }

    private ParticleParameter<T> GetOrAdd<T>(string name)
    {
      IParticleStorage existing;
      if (_parameters.TryGetValue(name, out existing))
      {
        var typed = existing as ParticleParameter<T>;
        if (typed == null)
          throw new ArgumentException("Parameter \"" + name + "\" already exists with another value type.");
        return typed;
      }
      var p = new ParticleParameter<T>();
      _parameters.Add(name, p);
      return p;
    }

    internal void Resize(int count) { foreach (IParticleStorage p in _parameters.Values) p.Resize(count); }
    internal void Move(int from, int to) { foreach (IParticleStorage p in _parameters.Values) p.Move(from, to); }
    internal void SetDefault(int index) { foreach (IParticleStorage p in _parameters.Values) p.SetDefault(index); }
  }
}
