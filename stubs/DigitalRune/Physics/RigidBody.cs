// Stand-in for DigitalRune.Physics.RigidBody (DigitalRune Physics). While the body is in a Simulation its motion
// is carried by a Jitter2 body; its CollisionObject is in the simulation's CollisionDomain.
using System;
using DigitalRune.Geometry;
using DigitalRune.Geometry.Collisions;
using DigitalRune.Geometry.Shapes;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Physics.Materials;

namespace DigitalRune.Physics
{
  public class RigidBody : IGeometricObject
  {
    private Pose _pose = Pose.Identity;
    private Vector3F _linearVelocity;
    private Vector3F _angularVelocity;
    private Shape _shape;
    private MotionType _motionType = MotionType.Dynamic;
    private MassFrame _massFrame;
    private IMaterial _material;

    /// <summary>The Jitter2 body while the body is in a simulation.</summary>
    internal Jitter2.Dynamics.RigidBody JitterBody;

    public string Name { get; set; }
    public object UserData { get; set; }
    public CollisionObject CollisionObject { get; private set; }
    public Simulation Simulation { get; internal set; }
    /// <summary>
    /// Scale is fixed at one and has no setter in this stub, unlike DigitalRune's RigidBody, where
    /// Scale can be set.
    /// </summary>
    public Vector3F Scale { get { return Vector3F.One; } }
    public bool CcdEnabled { get; set; }
    public bool AutoUpdateMass { get; set; }
    public bool CanSleep { get; set; }
    public bool LockRotationX { get; set; }
    public bool LockRotationY { get; set; }
    public bool LockRotationZ { get; set; }
    /// <summary>When false the body takes no part in the collision response (contacts are still reported).</summary>
    public bool CollisionResponseEnabled { get; set; }

    public RigidBody(Shape shape) : this(shape, null, null) { }

    public RigidBody(Shape shape, MassFrame massFrame, IMaterial material)
    {
      if (shape == null)
        throw new ArgumentNullException("shape");
      _shape = shape;
      _massFrame = massFrame ?? MassFrame.FromShape(shape, 1000);
      _massFrame.Changed = OnPhysicsChanged;
      _material = material ?? new UniformMaterial();
      CollisionObject = new CollisionObject(this);
      CollisionResponseEnabled = true;
      AutoUpdateMass = true;
      CanSleep = true;
    }

    public Pose Pose
    {
      get { return _pose; }
      set
      {
        _pose = value;
        if (JitterBody != null)
        {
          JitterBody.Position = JitterConvert.ToJ(value.Position);
          QuaternionF q = QuaternionF.CreateRotation(value.Orientation);
          if (float.IsNaN(q.W + q.X + q.Y + q.Z))
            q = QuaternionF.Identity;
          JitterBody.Orientation = JitterConvert.ToJ(q);
        }
      }
    }

    public Vector3F LinearVelocity
    {
      get { return _linearVelocity; }
      set
      {
        _linearVelocity = value;
        if (JitterBody != null && _motionType != MotionType.Static)
          JitterBody.Velocity = JitterConvert.ToJ(value);
      }
    }

    public Vector3F AngularVelocity
    {
      get { return _angularVelocity; }
      set
      {
        _angularVelocity = value;
        if (JitterBody != null && _motionType != MotionType.Static)
          JitterBody.AngularVelocity = JitterConvert.ToJ(value);
      }
    }

    public Shape Shape
    {
      get { return _shape; }
      set
      {
        if (value == null)
          throw new ArgumentNullException("value");
        // A new Shape keeps the old MassFrame here, even when AutoUpdateMass is true; DigitalRune
        // recomputes the mass properties from the new shape in that case.
        _shape = value;
        OnPhysicsChanged();
      }
    }

    public MotionType MotionType
    {
      get { return _motionType; }
      set
      {
        _motionType = value;
        if (value == MotionType.Static)
          _linearVelocity = _angularVelocity = Vector3F.Zero;
        OnPhysicsChanged();
      }
    }

    public MassFrame MassFrame { get { return _massFrame; } }

    internal IMaterial Material { get { return _material; } }

    public void ApplyLinearImpulse(Vector3F impulse)
    {
      if (_motionType == MotionType.Dynamic && _massFrame.Mass > 0)
        LinearVelocity = _linearVelocity + impulse / _massFrame.Mass;
    }

    /// <summary>Rebuilds the Jitter2 body after a change of shape, mass, material or motion type.</summary>
    private void OnPhysicsChanged()
    {
      if (Simulation != null && JitterBody != null)
        Simulation.RebuildJitterBody(this);
    }

    /// <summary>Called by the simulation after a step: copies the Jitter2 state back.</summary>
    internal void ReadBack()
    {
      if (JitterBody == null || _motionType == MotionType.Static)
        return;
      _pose = new Pose(JitterConvert.ToF(JitterBody.Position), JitterConvert.ToF(JitterBody.Orientation).ToRotationMatrix33());
      _linearVelocity = JitterConvert.ToF(JitterBody.Velocity);
      _angularVelocity = JitterConvert.ToF(JitterBody.AngularVelocity);
    }
  }
}
