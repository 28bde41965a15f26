// Stand-in for DigitalRune.Physics.Specialized.DynamicCharacterController (DigitalRune Physics): an upright capsule
// body (kinematic in the simulation) moved by Move with its own gravity. Each move is split into short sub-steps;
// after each one the capsule is pushed out of the static, kinematic and character bodies it may collide with.
using System;
using System.Linq;
using DigitalRune.Geometry;
using DigitalRune.Geometry.Collisions;
using DigitalRune.Geometry.Shapes;
using DigitalRune.Mathematics.Algebra;

namespace DigitalRune.Physics.Specialized
{
  public class DynamicCharacterController
  {
    private float _height = 1.8f;
    private float _width = 0.8f;
    private float _verticalVelocity;
    private Vector3F _horizontalVelocity;
    private const float AirAcceleration = 5;
    private const float GroundFriction = 8;
    private const float Skin = 0.002f;
    private bool _enabled;

    public Simulation Simulation { get; private set; }
    public RigidBody Body { get; private set; }
    public float Gravity { get; set; }
    public bool HasGroundContact { get; private set; }
    public bool IsClimbing { get; set; }
    /// <summary>Contacts whose normal is at most this far (radians) from up count as ground.</summary>
    private const float SlopeLimit = ConstantsF.Pi / 4;

    public DynamicCharacterController(Simulation simulation)
    {
      if (simulation == null)
        throw new ArgumentNullException("simulation");
      Simulation = simulation;
      Gravity = 9.81f;
      Body = new RigidBody(CreateShape())
      {
        MotionType = MotionType.Kinematic,
        CanSleep = false,
        LockRotationX = true,
        LockRotationY = true,
        LockRotationZ = true,
      };
      Body.Pose = new Pose(new Vector3F(0, _height / 2, 0));
      Enabled = true;
    }

    /// <summary>Position of the feet (the bottom of the capsule).</summary>
    public Vector3F Position
    {
      get { return Body.Pose.Position - new Vector3F(0, _height / 2, 0); }
      set
      {
        Body.Pose = new Pose(value + new Vector3F(0, _height / 2, 0));
        _verticalVelocity = 0;
        _horizontalVelocity = Vector3F.Zero;
        HasGroundContact = false;
      }
    }

    /// <summary>Capsule height; the feet stay where they are.</summary>
    public float Height
    {
      get { return _height; }
      set
      {
        if (value == _height)
          return;
        Vector3F feet = Position;
        _height = value;
        Body.Shape = CreateShape();
        Body.Pose = new Pose(feet + new Vector3F(0, _height / 2, 0));
      }
    }

    public float Width
    {
      get { return _width; }
      set
      {
        if (value == _width)
          return;
        _width = value;
        Body.Shape = CreateShape();
      }
    }

    public int CollisionGroup
    {
      get { return Body.CollisionObject.CollisionGroup; }
      set { Body.CollisionObject.CollisionGroup = value; }
    }

    /// <summary>Adds the body to the simulation, or removes it.</summary>
    public bool Enabled
    {
      get { return _enabled; }
      set
      {
        if (_enabled == value)
          return;
        _enabled = value;
        if (value)
        {
          if (Body.Simulation == null)
            Simulation.RigidBodies.Add(Body);
        }
        else
        {
          if (Body.Simulation != null)
            Body.Simulation.RigidBodies.Remove(Body);
          HasGroundContact = false;
          _verticalVelocity = 0;
          _horizontalVelocity = Vector3F.Zero;
        }
      }
    }

    private Shape CreateShape()
    {
      return new CapsuleShape(Math.Max(0.01f, _width / 2), Math.Max(_height, 0.02f));
    }

    /// <summary>
    /// Moves the character for deltaTime with the horizontal part of moveVelocity. When climbing or without gravity
    /// the vertical part is used as well; otherwise the controller's own Gravity applies, and jumpVelocity starts a
    /// jump when the character stands on the ground.
    /// </summary>
    public void Move(Vector3F moveVelocity, float jumpVelocity, float deltaTime)
    {
      if (!_enabled || deltaTime <= 0)
        return;

      bool wasOnGround = HasGroundContact;
      Vector3F desired = new Vector3F(moveVelocity.X, 0, moveVelocity.Z);
      if (IsClimbing || Gravity == 0)
      {
        _verticalVelocity = moveVelocity.Y;
        _horizontalVelocity = desired;
      }
      else if (wasOnGround && jumpVelocity > 0)
      {
        // Take-off: the character leaves with the horizontal speed it had.
        _verticalVelocity = jumpVelocity;
      }
      else if (wasOnGround && desired != Vector3F.Zero)
      {
        _horizontalVelocity = desired;
      }
      else if (wasOnGround)
      {
        // No input: ground friction brakes the character within a fraction of a second.
        _horizontalVelocity *= (float)Math.Exp(-GroundFriction * deltaTime);
        if (_horizontalVelocity.Length < 0.05f)
          _horizontalVelocity = Vector3F.Zero;
      }
      else if (desired != Vector3F.Zero)
      {
        // Air control: steer towards the input with a limited acceleration; no input keeps the momentum.
        Vector3F change = desired - _horizontalVelocity;
        float maxChange = AirAcceleration * deltaTime;
        if (change.Length > maxChange)
          change = change.Normalized * maxChange;
        _horizontalVelocity += change;
      }
      if (!IsClimbing && Gravity != 0)
        _verticalVelocity -= Gravity * deltaTime;

      Vector3F displacement = (_horizontalVelocity + new Vector3F(0, _verticalVelocity, 0)) * deltaTime;
      float radius = Math.Max(0.01f, _width / 2);
      int subSteps = Math.Min(30, Math.Max(1, (int)Math.Ceiling(displacement.Length / (radius * 0.5f))));
      Vector3F center = Body.Pose.Position;
      HasGroundContact = false;
      for (int i = 0; i < subSteps; i++)
      {
        center += displacement / subSteps;
        center = ResolvePenetrations(center);
      }
      Body.Pose = new Pose(center);
    }

    /// <summary>Pushes the capsule at center out of the bodies it may not pass through; notes ground contacts.</summary>
    private Vector3F ResolvePenetrations(Vector3F center)
    {
      float cosSlope = (float)Math.Cos(SlopeLimit);
      var probe = new CollisionObject(new GeometricObject(Body.Shape, new Pose(center)))
      {
        CollisionGroup = Body.CollisionObject.CollisionGroup,
      };
      var geometric = (GeometricObject)probe.GeometricObject;
      var domain = Simulation.CollisionDomain;
      var others = domain.CollisionObjects.Where(o => o != Body.CollisionObject && Blocks(o)).ToArray();
      for (int iteration = 0; iteration < 4; iteration++)
      {
        bool moved = false;
        foreach (var other in others)
        {
          ContactSet set = domain.CollisionDetection.GetContacts(probe, other);
          if (set == null || set.Count == 0)
            continue;
          Contact contact = set[0];
          Vector3F normal = contact.Normal;   // from the character into the other object
          // A thin skin of overlap is left so that touching objects (ground, ladders) keep reporting contact.
          float depth = contact.PenetrationDepth - Skin;
          if (-normal.Y >= cosSlope)
          {
            HasGroundContact = true;
            if (_verticalVelocity < 0)
              _verticalVelocity = 0;
          }
          else if (normal.Y >= cosSlope && _verticalVelocity > 0)
          {
            _verticalVelocity = 0;
          }
          if (depth <= 0)
            continue;
          if (-normal.Y >= cosSlope)
            center += new Vector3F(0, depth / Math.Max(0.2f, -normal.Y), 0);   // on a slope: straight up, no sliding down
          else
            center -= normal * depth;
          geometric.Pose = new Pose(center);
          moved = true;
        }
        if (!moved)
          break;
      }
      return center;
    }

    private static bool Blocks(CollisionObject other)
    {
      if (other.Type != CollisionObjectType.Default || !other.Enabled)
        return false;
      var body = other.GeometricObject as RigidBody;
      if (body == null)
        return true;
      return body.MotionType != MotionType.Dynamic && body.CollisionResponseEnabled;
    }
  }
}
