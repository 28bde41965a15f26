using Microsoft.Xna.Framework;

namespace _meldaLor
{
    /// <summary>
    /// Lo que AudioManager lee de cada objeto que emite un sonido 3D (zombis, balas, granada).
    /// </summary>
    public interface IAudioEmitter
    {
        Vector3 Position { get; }
        Vector3 Forward { get; }
        Vector3 Up { get; }
        Vector3 Velocity { get; }
    }
}
