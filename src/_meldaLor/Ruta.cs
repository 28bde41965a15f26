using Microsoft.Xna.Framework;

namespace _meldaLor
{
    /// <summary>
    /// Tramo de la ruta de un zombi, en este orden: sale del suelo, va al nodo, a la ventana y al jugador.
    /// </summary>
    public enum estadoActualRuta
    {
        salida = 0,
        nodo,
        entrada,
        jugador
    }

    /// <summary>
    /// Puntos de la ruta de un zombi y el tramo en el que esta.
    /// </summary>
    public class Ruta
    {
        public Vector3 salida;
        public Vector3 nodo;
        public Vector3 entrada;
        public estadoActualRuta estado;
    }
}
