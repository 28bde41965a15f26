namespace _meldaLor
{
    /// <summary>
    /// Tipo de zombi de cada oleada.
    /// </summary>
    public enum typeZombiStyle
    {
        normal,
        monje,
        invisible,
        radiactivo
    }
}
