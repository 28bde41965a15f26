// Stand-in marker for the namespace DigitalRune.Particles.Modifiers, which the game imports but uses no type from.
namespace DigitalRune.Particles.Modifiers { internal static class NamespaceMarker { } }
