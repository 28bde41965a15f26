namespace _meldaLor
{
    /// <summary>
    /// PinPon va y vuelve sin fin; UNICO se reproduce una vez y se queda en el ultimo frame.
    /// stop es el mismo valor que UNICO.
    /// </summary>
    public enum TypeAnimacion
    {
        PinPon,
        UNICO,
        stop = UNICO
    }

    /// <summary>
    /// Una tira de frames de la hoja de un billboard.
    /// </summary>
    public class Animacion
    {
        public int maxFrames;
        public int primerFrame;
        public TypeAnimacion typeAnimacion;
        public float tiempoAnimacion;
    }
}
