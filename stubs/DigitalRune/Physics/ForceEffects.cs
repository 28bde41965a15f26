// Stand-in for DigitalRune.Physics.ForceEffects (DigitalRune Physics): Gravity and Damping applied to the dynamic
// bodies of their area of effect; GlobalAreaOfEffect covers every body except those Exclude picks.
using System;
using System.Collections.Generic;
using DigitalRune.Mathematics.Algebra;

namespace DigitalRune.Physics.ForceEffects
{
  public interface IAreaOfEffect
  {
    IEnumerable<RigidBody> GetRigidBodies(Simulation simulation);
  }

  public class GlobalAreaOfEffect : IAreaOfEffect
  {
    public Predicate<RigidBody> Exclude { get; set; }

    public IEnumerable<RigidBody> GetRigidBodies(Simulation simulation)
    {
      foreach (var body in simulation.RigidBodies)
        if (Exclude == null || !Exclude(body))
          yield return body;
    }
  }

  public abstract class ForceEffect
  {
    public IAreaOfEffect AreaOfEffect { get; set; }
    public Simulation Simulation { get; internal set; }
    protected ForceEffect()
    {
      AreaOfEffect = new GlobalAreaOfEffect();
    }

    /// <summary>Changes the velocities of the dynamic bodies in the area for one time step.</summary>
    internal void Apply(float deltaTime)
    {
      if (AreaOfEffect == null)
        return;
      foreach (var body in AreaOfEffect.GetRigidBodies(Simulation))
        if (body.MotionType == MotionType.Dynamic)
          OnApply(body, deltaTime);
    }

    protected abstract void OnApply(RigidBody body, float deltaTime);
  }

  public class Gravity : ForceEffect
  {
    /// <summary>
    /// The acceleration is fixed here, while DigitalRune's Gravity has a settable Acceleration
    /// property.
    /// </summary>
    private static readonly Vector3F Acceleration = new Vector3F(0, -9.81f, 0);

    protected override void OnApply(RigidBody body, float deltaTime)
    {
      body.LinearVelocity += Acceleration * deltaTime;
    }
  }

  public class Damping : ForceEffect
  {
    /// <summary>
    /// Both damping factors are fixed constants here, whereas DigitalRune's Damping exposes
    /// LinearDamping and AngularDamping as settable properties.
    /// </summary>
    private const float LinearDamping = 0.01f;
    private const float AngularDamping = 0.1f;

    protected override void OnApply(RigidBody body, float deltaTime)
    {
      body.LinearVelocity *= Math.Max(0, 1 - LinearDamping * deltaTime);
      body.AngularVelocity *= Math.Max(0, 1 - AngularDamping * deltaTime);
    }
  }

  public class ForceEffectCollection : System.Collections.ObjectModel.Collection<ForceEffect>
  {
    private readonly Simulation _simulation;

    internal ForceEffectCollection(Simulation simulation) { _simulation = simulation; }

    protected override void InsertItem(int index, ForceEffect item)
    {
      if (item == null)
        throw new ArgumentNullException("item");
      item.Simulation = _simulation;
      base.InsertItem(index, item);
    }
  }
}
