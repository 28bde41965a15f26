// Stand-in for DigitalRune.Physics MassFrame/MotionType and DigitalRune.Physics.Materials (DigitalRune Physics).
using DigitalRune.Mathematics.Algebra;

namespace DigitalRune.Physics
{
  public enum MotionType
  {
    Static,
    Kinematic,
    Dynamic,
  }

  /// <summary>Mass properties of a rigid body (the mass; inertia follows the shape).</summary>
  public class MassFrame
  {
    /// <summary>
    /// Only the mass is stored here; DigitalRune's MassFrame also holds the inertia and the pose of
    /// the center of mass.
    /// </summary>
    private float _mass = 1;

    public float Mass
    {
      get { return _mass; }
      set
      {
        _mass = value;
        if (Changed != null)
          Changed();
      }
    }

    internal System.Action Changed;

    public MassFrame() { }

    internal static MassFrame FromShape(Geometry.Shapes.Shape shape, float density)
    {
      float volume = shape.Volume;
      return new MassFrame { _mass = volume > 0 ? volume * density : 1 };
    }
  }
}

namespace DigitalRune.Physics.Materials
{
  public interface IMaterial
  {
    float StaticFriction { get; }
    float DynamicFriction { get; }
    float Restitution { get; }
  }

  public class UniformMaterial : IMaterial
  {
    public float StaticFriction { get; set; }
    public float DynamicFriction { get; set; }
    public float Restitution { get; set; }

    public UniformMaterial()
    {
      StaticFriction = 0.5f;
      DynamicFriction = 0.5f;
      Restitution = 0.1f;
    }
  }
}
