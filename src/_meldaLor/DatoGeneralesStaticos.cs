/*
 * Holds game-wide state as public static fields that any code reads and writes directly. It covers
 * options such as volume and controller sensitivity, online gamer and score data, equipped weapons
 * and ammunition, shop tables, money and score, health, bomb, gas-mask and pause or game-over
 * flags. There are no methods, so callers must reset or update related fields together themselves.
 * Several tables are matched by position, so their lengths and order must stay in step.
 */
using System.Collections.Generic;
using SpynDoctor;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;

namespace _meldaLor
{
    public class DatoGeneralesStaticos
    {
        public const string archivoDatos = "meldaLor";

        public static ArmasDesbloqueadas jugador1;

        public static bool actualizaSensivilidadMando = false;

        public static bool inMenuPause = false;

        public static bool realizarCompra = false;

        public static bool seHaCargadoDatos = false;

        public static int versionJuego = 1;

        public static int volumenSonido = 10;

        public static int volumenMusica = 10;

        public static bool compartirPuntuaciones = true;

        public static bool movimientoInvertido = false;

        public static int sensivilidadMando = 6;

        /// <summary>
        /// Three entries, all starting at 1.
        /// </summary>
        public static int[] armasBloqueadas = { 1, 1, 1 };

        public static List<ArmasDesbloqueadas> armasDesbloqueadasJugadores = new List<ArmasDesbloqueadas>();

        // Almacenamiento logros y puntuaciones
        public static List<datoTablaLocal> ScoreLocal = new List<datoTablaLocal>();

        public static string NombreGamertagJugador = "";

        public static SignedInGamer signedJugador = null;

        public static bool GamerTagPermitidoP2P = true;

         // Configuracion de la tabla de puntuaciones, y los podios
        public static OnlineDataSyncManager mSyncManager;

        public static TopScoreListContainer mScores;

        public static bool gameInPaused = false;

        // Tipo de armas generales
        public static tiposArmasGenerales ArmaPrincipal = tiposArmasGenerales.Colt;

        public static tiposArmasGenerales ArmaSecundaria = tiposArmasGenerales.ninguna;

        public static tiposArmasGenerales ArmaActual = tiposArmasGenerales.Colt;

        public static bool armamentoExpecialActivo = false;

        public static bool primerCambio = true;

        public static bool actualizaArmasJugador = false;

        public static bool llevaArmaPrincipal = true;

        // Granadas
        public static bool mascaraGas = false;

        public static bool mascaraPuesta = false;

        public static bool ponerseMascara = false;  

        public static int numeroGranadas = 3;

        /// <summary>
        /// Starts at 60, the same as the first entry of recargaMunicionBalas.
        /// </summary>
        public static int municionArmaPrincipal = 60;

        public static int municionArmaSecundaria = 0;

        /// <summary>
        /// Nine entries, the same length as PrecioMunicionGenerales and recargaMunicionBalas, so
        /// one index reads across all three; index 2 gives price 2500, ammunition price 800 and
        /// reload 300.
        /// </summary>
        public static int[] PrecioArmasGenerales = { 500, 1300, 2500, 3500, 5000, 6500, 7000, 8000, 9000 }; 
            
            
        /// <summary>
        /// Five entries, matching the five non-weapon items at the end of descripcionMenuCompra.
        /// </summary>
        public static int[] PrecioProductosGenerales = { 350, 800, 1000, 2200, 5000};

        public static int[] PrecioMunicionGenerales = { 50, 600, 800, 800, 800, 800, 1500, 1500, 1500 };

        public static int[] recargaMunicionBalas = { 60, 150, 300, 300, 60, 300, 100, 300, 60 };


        /// <summary>
        /// Eleven entries: six weapons, then five items from Grenade to Bomb.
        /// </summary>
        public static string[] descripcionMenuCompra = { "Pistol", "Rifle", "Machine gun", "Machine gun",
                                                         "Shotgun", "Heavy machine gun",  
                                                         "Grenade", "Gas mask", "Bottle health",
                                                         "All health", "Bomb"};

        public static string[] descripcionMenuCompraExpecial = { "Shotgun laser", "Mini gun", "Pistol laser" };



        /// <summary>
        /// Starting money of 500 equals the first entry of PrecioArmasGenerales.
        /// </summary>
        public static int dineroJugador = 500;

        public static int scoreJugador = 0;

        public static int zombisMuertosTotalPartida = 0;   

        // Bomba jugador
        public static int bombaEspecial = 0;
        
        // Botiquines
        public static bool botiquiPequeño = false;

        public static bool botiquiGrande = false;

        /// <summary>
        /// Health caps of 10 and 4; informacionSaludJugador starts at the larger one.
        /// </summary>
        public static int maximaSaludGrande = 10;

        public static int maximaSaludPequeño = 4;

        public static int informacionSaludJugador = 10;

        public static int numeroMapa = 3;

        public static PlayerIndex mandoJugador = PlayerIndex.One;

        // Expliosion distancia bomba
        public static bool generaExplosionBomba = false;         

        public static bool activaExplosionBomba = false;

        // CONTROL DE GUIA-JUEGO-PAUSA
        public static bool guiaAbierta = false;

        // Control de GameOver
        public static bool gameOver = false;

        public static bool radioactividadActiva = false;

        public static int numeroOleadaFinal = 0;

        public static int totalScoreJugador = 0;

        public static int velocidadBalaMonje = 80;

    }
}
