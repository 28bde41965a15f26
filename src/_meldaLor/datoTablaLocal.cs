namespace _meldaLor
{
    /// <summary>
    /// Una fila de la tabla local de puntuaciones.
    /// </summary>
    public struct datoTablaLocal
    {
        public string nombre;
        public int puntuacion;
    }
}
