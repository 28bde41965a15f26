// Stand-in for SunBurn's SynapseGaming.LightingSystem.Lights: only the static lighting mode a scene object takes.
namespace SynapseGaming.LightingSystem.Lights
{
    public enum StaticLightingType { NotLit }
}
