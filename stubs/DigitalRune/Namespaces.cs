// Stand-in markers for DigitalRune namespaces the game imports but uses no type from
// (DigitalRune Mathematics, Geometry, Physics, Linq, Library.Graphics, Rendering).
namespace DigitalRune.Mathematics.Interpolation { internal static class NamespaceMarker { } }
namespace DigitalRune.Geometry.Partitioning { internal static class NamespaceMarker { } }
namespace DigitalRune.Physics.Constraints { internal static class NamespaceMarker { } }
namespace DigitalRune.Physics.Constraints.JointLimits { internal static class NamespaceMarker { } }
namespace DigitalRune.Physics.Joints { internal static class NamespaceMarker { } }
namespace DigitalRune.Physics.Collisions { internal static class NamespaceMarker { } }
namespace DigitalRune.Linq { internal static class NamespaceMarker { } }
namespace DigitalRune.Library.Graphics { internal static class NamespaceMarker { } }
namespace DigitalRune.Rendering { internal static class NamespaceMarker { } }
