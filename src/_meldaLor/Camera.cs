using DigitalRune.Geometry;
using Microsoft.Xna.Framework;

namespace _meldaLor
{
    /// <summary>
    /// Camara del juego: su pose en el mundo y su proyeccion. La vista es la inversa de la pose.
    /// </summary>
    public class Camera
    {
        public Pose Pose { get; set; }
        public Matrix Projection { get; set; }
        public Matrix View { get { return Matrix.Invert((Matrix)Pose); } }

        public Camera()
        {
            Pose = Pose.Identity;
            Projection = Matrix.Identity;
        }
    }
}
