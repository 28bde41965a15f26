// Stand-in for DigitalRune.Particles: ParticleSystem, ParticleSystemCollection, ParticleReferenceFrame,
// IParticleSystemService and its manager (DigitalRune Particles).
using System;
using System.Collections.ObjectModel;
using DigitalRune.Geometry;
using DigitalRune.Mathematics.Algebra;

namespace DigitalRune.Particles
{
  /// <summary>World: particle values are kept in world space. Local: they are relative to the system's world pose.</summary>
  public enum ParticleReferenceFrame
  {
    World,
    Local,
  }

  /// <summary>
  /// Particles live in slots 0..MaxNumberOfParticles-1 of every varying parameter's Values array; the active ones
  /// are the NumberOfActiveParticles slots from ParticleStartIndex on, wrapping at MaxNumberOfParticles. A particle
  /// dies when its "NormalizedAge" (0 at birth, +dt/Lifetime per update) reaches 1; without a "Lifetime"
  /// parameter particles never age out.
  /// </summary>
  public class ParticleSystem
  {
    private int _maxNumberOfParticles = 100;
    private ParticleSystemCollection _children;
    private readonly ParticleParameter<float> _normalizedAge;

    public ParticleSystem()
    {
      Enabled = true;
      Pose = Pose.Identity;
      Random = new Random();
      Parameters = new ParticleParameterCollection(this);
      _normalizedAge = Parameters.AddVarying<float>("NormalizedAge");
      Effectors = new ParticleEffectorCollection(this);
      Children = new ParticleSystemCollection();
    }

    public string Name { get; set; }
    public bool Enabled { get; set; }
    public Random Random { get; set; }
    public Pose Pose { get; set; }
    public ParticleReferenceFrame ReferenceFrame { get; set; }
    internal ParticleSystem Parent { get; set; }
    public ParticleParameterCollection Parameters { get; private set; }
    public ParticleEffectorCollection Effectors { get; private set; }
    public int NumberOfActiveParticles { get; private set; }
    public int ParticleStartIndex { get; private set; }

    /// <summary>The pose of the system in world space (its Pose after the poses of its parents).</summary>
    public Pose PoseWorld
    {
      get
      {
        if (Parent == null)
          return Pose;

        Pose parent = Parent.PoseWorld;
        Vector3F x = parent.ToWorldDirection(Pose.Orientation.GetColumn(0));
        Vector3F y = parent.ToWorldDirection(Pose.Orientation.GetColumn(1));
        Vector3F z = parent.ToWorldDirection(Pose.Orientation.GetColumn(2));
        var orientation = new Matrix33F
        {
          M00 = x.X, M01 = y.X, M02 = z.X,
          M10 = x.Y, M11 = y.Y, M12 = z.Y,
          M20 = x.Z, M21 = y.Z, M22 = z.Z,
        };
        return new Pose(parent.ToWorldDirection(Pose.Position) + parent.Position, orientation);
      }
    }

    /// <summary>Setting it clears the live particles and reallocates every varying parameter.</summary>
    public int MaxNumberOfParticles
    {
      get { return _maxNumberOfParticles; }
      set
      {
        _maxNumberOfParticles = value;
        Parameters.Resize(value);
        NumberOfActiveParticles = 0;
        ParticleStartIndex = 0;
      }
    }

    public ParticleSystemCollection Children
    {
      get { return _children; }
      set
      {
        if (_children != null)
          _children.SetOwner(null);
        _children = value;
        if (_children != null)
          _children.SetOwner(this);
      }
    }

    /// <summary>
    /// Adds up to numberOfParticles particles after the active ones (as many as free slots allow) and returns how
    /// many were added. Their varying values start at the parameters' DefaultValue, then every effector
    /// initializes them.
    /// </summary>
    public int AddParticles(int numberOfParticles, object emitter = null)
    {
      int count = Math.Min(numberOfParticles, _maxNumberOfParticles - NumberOfActiveParticles);
      if (count <= 0)
        return 0;

      int startIndex = (ParticleStartIndex + NumberOfActiveParticles) % _maxNumberOfParticles;
      for (int k = 0; k < count; k++)
        Parameters.SetDefault((startIndex + k) % _maxNumberOfParticles);
      NumberOfActiveParticles += count;

      foreach (var effector in Effectors)
        effector.OnInitializeParticles(startIndex, count, emitter);
      return count;
    }

    /// <summary>Removes all live particles, here and in the children, and restarts the emitters.</summary>
    public void Reset()
    {
      NumberOfActiveParticles = 0;
      ParticleStartIndex = 0;
      foreach (var effector in Effectors)
        effector.OnReset();
      foreach (var child in Children)
        child.Reset();
    }

    /// <summary>Ages the particles, applies the effectors, emits new particles and updates the children.</summary>
    public void Update(TimeSpan deltaTime)
    {
      if (!Enabled)
        return;

      AgeParticles((float)deltaTime.TotalSeconds);
      for (int i = 0; i < Effectors.Count; i++)
        Effectors[i].OnUpdateParticles(deltaTime, ParticleStartIndex, NumberOfActiveParticles);
      for (int i = 0; i < Effectors.Count; i++)
        Effectors[i].OnEmitParticles(deltaTime);
      for (int i = 0; i < Children.Count; i++)
        Children[i].Update(deltaTime);
    }

    // Advances NormalizedAge, drops the particles that reach 1 and closes the gaps they leave, keeping the order.
    private void AgeParticles(float deltaTime)
    {
      var lifetime = Parameters.Get<float>("Lifetime");
      int n = NumberOfActiveParticles;
      if (lifetime == null || n == 0)
        return;

      float[] age = _normalizedAge.Values;
      int startIndex = ParticleStartIndex;
      int newStartIndex = 0, kept = 0;
      for (int k = 0; k < n; k++)
      {
        int i = (startIndex + k) % _maxNumberOfParticles;
        float l = lifetime.GetValue(i);
        float a = l > 0 ? age[i] + deltaTime / l : 1;
        if (a >= 1)
          continue;

        age[i] = a;
        if (kept == 0)
        {
          newStartIndex = i;
        }
        else
        {
          int j = (newStartIndex + kept) % _maxNumberOfParticles;
          if (j != i)
            Parameters.Move(i, j);
        }
        kept++;
      }

      ParticleStartIndex = kept > 0 ? newStartIndex : (startIndex + n) % _maxNumberOfParticles;
      NumberOfActiveParticles = kept;
    }

    internal Vector3F ToWorldPosition(Vector3F position)
    {
      if (ReferenceFrame == ParticleReferenceFrame.Local)
        return position;
      Pose pose = PoseWorld;
      return pose.ToWorldDirection(position) + pose.Position;
    }

    internal Vector3F ToWorldDirection(Vector3F direction)
    {
      return ReferenceFrame == ParticleReferenceFrame.World ? PoseWorld.ToWorldDirection(direction) : direction;
    }
  }

  /// <summary>A list of particle systems: the Children of a system, or the systems of a service.</summary>
  public class ParticleSystemCollection : Collection<ParticleSystem>
  {
    private ParticleSystem _owner;

    internal void SetOwner(ParticleSystem owner)
    {
      foreach (var item in this)
        Detach(item);
      _owner = owner;
      foreach (var item in this)
        Attach(item);
    }

    protected override void InsertItem(int index, ParticleSystem item)
    {
      base.InsertItem(index, item);
      Attach(item);
    }

    protected override void RemoveItem(int index)
    {
      Detach(this[index]);
      base.RemoveItem(index);
    }

    protected override void ClearItems()
    {
      foreach (var item in this)
        Detach(item);
      base.ClearItems();
    }

    private void Attach(ParticleSystem item)
    {
      if (_owner != null)
        item.Parent = _owner;
    }

    private void Detach(ParticleSystem item)
    {
      if (_owner != null && item.Parent == _owner)
        item.Parent = null;
    }
  }

  public interface IParticleSystemService
  {
    ParticleSystemCollection ParticleSystems { get; }
  }

  /// <summary>The particle service the game registers in Game.Services; Update advances every registered system.</summary>
  public class ParticleSystemManager : IParticleSystemService
  {
    public ParticleSystemManager()
    {
      ParticleSystems = new ParticleSystemCollection();
    }

    public ParticleSystemCollection ParticleSystems { get; private set; }

    public void Update(TimeSpan deltaTime)
    {
      for (int i = 0; i < ParticleSystems.Count; i++)
        ParticleSystems[i].Update(deltaTime);
    }
  }
}
