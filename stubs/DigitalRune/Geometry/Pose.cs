// Stand-in for DigitalRune.Geometry Pose, IGeometricObject and GeometricObject (DigitalRune Geometry).
using DigitalRune.Geometry.Shapes;
using DigitalRune.Mathematics.Algebra;
using XnaMatrix = Microsoft.Xna.Framework.Matrix;

namespace DigitalRune.Geometry
{
  /// <summary>Position and orientation (a rigid transform from local to world space).</summary>
  public struct Pose
  {
    public Vector3F Position;
    public Matrix33F Orientation;

    public static readonly Pose Identity = new Pose(Vector3F.Zero, Matrix33F.Identity);

    public Pose(Vector3F position) : this(position, Matrix33F.Identity) { }
    public Pose(Vector3F position, Matrix33F orientation) { Position = position; Orientation = orientation; }
    public Pose(Vector3F position, QuaternionF orientation) { Position = position; Orientation = orientation.ToRotationMatrix33(); }

    public Vector3F ToWorldPosition(Vector3F localPosition) { return Orientation * localPosition + Position; }
    internal Vector3F ToLocalPosition(Vector3F worldPosition) { return Orientation.Transposed * (worldPosition - Position); }
    public Vector3F ToWorldDirection(Vector3F localDirection) { return Orientation * localDirection; }
    internal Vector3F ToLocalDirection(Vector3F worldDirection) { return Orientation.Transposed * worldDirection; }

    public XnaMatrix ToXna()
    {
      Matrix33F o = Orientation;
      return new XnaMatrix(o.M00, o.M10, o.M20, 0, o.M01, o.M11, o.M21, 0, o.M02, o.M12, o.M22, 0, Position.X, Position.Y, Position.Z, 1);
    }

    public static implicit operator XnaMatrix(Pose pose) { return pose.ToXna(); }
  }

  public interface IGeometricObject
  {
    Pose Pose { get; }
    Shape Shape { get; }
    Vector3F Scale { get; }
  }

  /// <summary>
  /// Shape and Scale have private setters in this stub, so Scale stays Vector3F.One and the shape
  /// cannot be replaced. DigitalRune's GeometricObject lets both be set.
  /// </summary>
  public class GeometricObject : IGeometricObject
  {
    public Pose Pose { get; set; }
    public Shape Shape { get; private set; }
    public Vector3F Scale { get; private set; }

    public GeometricObject(Shape shape) : this(shape, Pose.Identity) { }
    public GeometricObject(Shape shape, Pose pose)
    {
      Shape = shape;
      Pose = pose;
      Scale = Vector3F.One;
    }
  }
}
