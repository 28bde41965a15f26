namespace _meldaLor
{
    /// <summary>
    /// Armas especiales desbloqueadas de un jugador (1 bloqueada, 0 desbloqueada), una por mapa.
    /// </summary>
    public struct ArmasDesbloqueadas
    {
        public string nombreJugador;
        public int arma1, arma2, arma3;
    }
}
