// Stand-in for DigitalRune.Physics.Simulation (DigitalRune Physics). Rigid bodies are mirrored into a Jitter2 World
// which integrates them in fixed steps; gravity and damping come from the ForceEffects (the Jitter2 world has no
// gravity of its own), and the CollisionFilter of the CollisionDomain decides which pairs may collide.
using System;
using System.Collections.ObjectModel;
using DigitalRune.Geometry.Collisions;
using DigitalRune.Geometry.Shapes;
using DigitalRune.Physics.ForceEffects;
using Jitter2;
using Jitter2.Collision;
using J = Jitter2.Collision.Shapes;

namespace DigitalRune.Physics
{
  public class RigidBodyCollection : Collection<RigidBody>
  {
    private readonly Simulation _simulation;

    internal RigidBodyCollection(Simulation simulation) { _simulation = simulation; }

    protected override void InsertItem(int index, RigidBody item)
    {
      if (item == null)
        throw new ArgumentNullException("item");
      if (item.Simulation != null)
        throw new InvalidOperationException("The rigid body is already in a simulation.");
      base.InsertItem(index, item);
      _simulation.OnAdded(item);
    }

    protected override void RemoveItem(int index)
    {
      RigidBody item = this[index];
      base.RemoveItem(index);
      _simulation.OnRemoved(item);
    }
  }

  public class Simulation
  {
    private readonly World _world;
    private TimeSpan _accumulated;

    public RigidBodyCollection RigidBodies { get; private set; }
    public ForceEffectCollection ForceEffects { get; private set; }
    public CollisionDomain CollisionDomain { get; private set; }
    /// <summary>
    /// The step length and the step limit are fixed here, while DigitalRune lets both be set
    /// through Simulation.Settings.Timing.
    /// </summary>
    private static readonly TimeSpan FixedTimeStep = TimeSpan.FromSeconds(1.0 / 60.0);
    private const int MaxNumberOfSteps = 3;

    public Simulation()
    {
      RigidBodies = new RigidBodyCollection(this);
      ForceEffects = new ForceEffectCollection(this);
      CollisionDomain = new CollisionDomain();
      _world = new World();
      _world.Gravity = new Jitter2.LinearMath.JVector(0, 0, 0);
      _world.BroadPhaseFilter = new PairFilter(this);
    }

    /// <summary>Advances the simulation in fixed time steps (at most MaxNumberOfSteps a call).</summary>
    public void Update(TimeSpan deltaTime)
    {
      TimeSpan step = FixedTimeStep;
      _accumulated += deltaTime;
      int steps = 0;
      // A small tolerance keeps a frame of exactly one step from being lost to rounding.
      while (_accumulated.Ticks >= step.Ticks - 10 && steps < MaxNumberOfSteps)
      {
        Step((float)step.TotalSeconds);
        _accumulated -= step;
        steps++;
      }
      if (_accumulated > step)
        _accumulated = TimeSpan.Zero;
      else if (_accumulated < TimeSpan.Zero)
        _accumulated = TimeSpan.Zero;
    }

    private void Step(float dt)
    {
      foreach (var effect in ForceEffects)
        effect.Apply(dt);
      _world.Step(dt, false);
      foreach (var body in RigidBodies)
        body.ReadBack();
    }

    internal void OnAdded(RigidBody body)
    {
      body.Simulation = this;
      CollisionDomain.CollisionObjects.Add(body.CollisionObject);
      CreateJitterBody(body);
    }

    internal void OnRemoved(RigidBody body)
    {
      CollisionDomain.CollisionObjects.Remove(body.CollisionObject);
      if (body.JitterBody != null)
      {
        _world.Remove(body.JitterBody);
        body.JitterBody = null;
      }
      body.Simulation = null;
    }

    internal void RebuildJitterBody(RigidBody body)
    {
      if (body.JitterBody != null)
      {
        _world.Remove(body.JitterBody);
        body.JitterBody = null;
      }
      CreateJitterBody(body);
    }

    private void CreateJitterBody(RigidBody body)
    {
      var jitterBody = _world.CreateRigidBody();
      jitterBody.Tag = body;
      bool any = false;
      foreach (var shape in ToJitterShapes(body.Shape))
      {
        jitterBody.AddShape(shape, Jitter2.Dynamics.MassInertiaUpdateMode.Preserve);
        any = true;
      }
      if (any && body.MotionType == MotionType.Dynamic)
        jitterBody.SetMassInertia(Math.Max(1e-4f, body.MassFrame.Mass));
      // Static and dynamic friction are merged into their mean, because the Jitter2 body takes one
      // friction value; DigitalRune keeps the two apart.
      jitterBody.Friction = Math.Max(0, (body.Material.StaticFriction + body.Material.DynamicFriction) / 2);
      jitterBody.Restitution = Math.Min(1, Math.Max(0, body.Material.Restitution));
      jitterBody.Damping = (0, 0);
      jitterBody.AffectedByGravity = false;
      // CcdEnabled is not handed on: Jitter2's continuous detection stops a body just short of
      // what it hits, and the contact queries below only report shapes that touch.
      var motion = Jitter2.Dynamics.MotionAxes.All;
      if (body.LockRotationX) motion &= ~Jitter2.Dynamics.MotionAxes.AngularX;
      if (body.LockRotationY) motion &= ~Jitter2.Dynamics.MotionAxes.AngularY;
      if (body.LockRotationZ) motion &= ~Jitter2.Dynamics.MotionAxes.AngularZ;
      if (motion != Jitter2.Dynamics.MotionAxes.All)
        jitterBody.AllowedMotion = motion;
      jitterBody.MotionType = body.MotionType == MotionType.Static ? Jitter2.Dynamics.MotionType.Static
                            : body.MotionType == MotionType.Kinematic ? Jitter2.Dynamics.MotionType.Kinematic
                            : Jitter2.Dynamics.MotionType.Dynamic;
      if (!body.CanSleep)
        jitterBody.DeactivationTime = TimeSpan.FromHours(1000);
      body.JitterBody = jitterBody;
      // Push the current state through the body's own setters.
      body.Pose = body.Pose;
      body.LinearVelocity = body.LinearVelocity;
      body.AngularVelocity = body.AngularVelocity;
    }

    /// <summary>
    /// Only box, sphere and capsule shapes are converted. Any other shape gives a Jitter2 body with
    /// no shape, so such a body takes no part in the collision response, whereas DigitalRune's
    /// simulation handles its other shapes too.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<J.RigidBodyShape> ToJitterShapes(Shape shape)
    {
      if (shape is BoxShape)
      {
        var box = (BoxShape)shape;
        yield return new J.BoxShape(Math.Max(1e-3f, box.WidthX), Math.Max(1e-3f, box.WidthY), Math.Max(1e-3f, box.WidthZ));
      }
      else if (shape is SphereShape)
      {
        yield return new J.SphereShape(Math.Max(1e-3f, ((SphereShape)shape).Radius));
      }
      else if (shape is CapsuleShape)
      {
        var capsule = (CapsuleShape)shape;
        yield return new J.CapsuleShape(Math.Max(1e-3f, capsule.Radius), capsule.HalfLength * 2);
      }
    }

    /// <summary>Lets Jitter2 test a pair only if the collision filter allows it and both bodies take part in the
    /// collision response.</summary>
    private sealed class PairFilter : IBroadPhaseFilter
    {
      private readonly Simulation _simulation;

      public PairFilter(Simulation simulation) { _simulation = simulation; }

      public bool Filter(IDynamicTreeProxy proxyA, IDynamicTreeProxy proxyB)
      {
        var shapeA = proxyA as J.RigidBodyShape;
        var shapeB = proxyB as J.RigidBodyShape;
        if (shapeA == null || shapeB == null || shapeA.RigidBody == null || shapeB.RigidBody == null)
          return true;
        var a = shapeA.RigidBody.Tag as RigidBody;
        var b = shapeB.RigidBody.Tag as RigidBody;
        if (a == null || b == null)
          return true;
        if (a.MotionType != MotionType.Dynamic && b.MotionType != MotionType.Dynamic)
          return false;
        if (!a.CollisionResponseEnabled || !b.CollisionResponseEnabled)
          return false;
        if (a.CollisionObject.Type != CollisionObjectType.Default || b.CollisionObject.Type != CollisionObjectType.Default)
          return false;
        return _simulation.CollisionDomain.CollisionDetection.CanCollide(a.CollisionObject, b.CollisionObject);
      }
    }
  }
}
