namespace _meldaLor
{
    /// <summary>
    /// Codigo de cada arma; indexa PrecioArmasGenerales, PrecioMunicionGenerales y recargaMunicionBalas.
    /// </summary>
    public enum tiposArmasGenerales
    {
        ninguna = -1,
        Colt = 0,
        Garand = 1,
        Sten = 2,
        Thompson = 3,
        M18 = 4,
        Brownig = 5,
        GunB = 6,
        Minigun = 7,
        Laser = 8
    }
}
