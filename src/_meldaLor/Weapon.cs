/*
 * Holds the state every weapon shares: screen position, damage, price, range, magazine counts, and
 * the animation fields that subclasses advance in UpdateAnimacion and render in draw. The
 * properties wrap private fields with no checks, so any value, including a negative one, is stored
 * as given. The base class supplies only empty virtual hooks for animation, drawing and sound.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace _meldaLor
{
    public abstract class Weapon
    {
        public float vibracion, vibracionDefaul,retroceso;
        public float armaPosicionYDefaul;
        public Vector2 Position
        {
            get { return posicionArma; }
            set { this.posicionArma = value; }
        }
        /// <summary>
        /// Position returns a copy of the Vector2 struct, so Position.Y cannot be assigned through
        /// it. This write-only setter changes just the stored Y.
        /// </summary>
        public float SetPositionY
        {
            set { posicionArma.Y = value;
            }
        }
        public int Daño
        {
            get { return daño; }
            set { daño = value; }
        }
        public int Dinero
        {
            get { return dinero; }
            set { dinero = value; }
        }
        public float Distancia
        {
            get { return distanciaEfectividad; }
            set { distanciaEfectividad = value; }
        }
        public int Cargadores
        {
            get { return numeroCargadores; }
            set { numeroCargadores = value; }
        }
        public int Balas
        {
            get { return balasCargador; }
            set { balasCargador = value; }
        }
        public int MaxBalasCargador
        {
            get { return maxBalas; }
            set { maxBalas = value; }
        }

        public bool GetAutomatica { get { return automatica; } }
        public bool estaAndando ;
        public bool automatica;
        public bool animacionActiva;
        /// <summary>
        /// Starts true so the first shot is allowed. Each weapon sets it back to true when its
        /// firing animation finishes.
        /// </summary>
        public bool proximoDisparo = true;
        
        /// <summary>
        /// frameActual indexes the subclass's frame array, and maxAnimacion is the last valid
        /// index, not the frame count.
        /// </summary>
        public int frameActual;
        public int maxAnimacion;

        private Vector2 posicionArma;
        private int daño,dinero;
        private float distanciaEfectividad;
        private int numeroCargadores;
        private int balasCargador;
        private int maxBalas;
        /// <summary>
        /// time accumulates between frame steps; a frame advances once it passes animacionSpeed.
        /// </summary>
        public float animacionSpeed;
        public float time;
        public Weapon()
        {

        }
        /// <summary>
        /// The defaults do nothing, so a subclass that does not override these has no animation, no
        /// drawing and no sound to stop.
        /// </summary>
        public virtual void UpdateAnimacion(GameTime gametime, float movimientoArma, SoundBank soundBank) { }
        public virtual void draw(SpriteBatch spriteBatch) { }
        public virtual void reiniciaSonido() { }
    }
}
