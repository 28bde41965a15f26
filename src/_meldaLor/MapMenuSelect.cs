/*
 * Three map entries feed one path: the chosen map number goes into DatoGeneralesStaticos,
 * reiniciaPartida returns the per-game statics to their starting values, the title cue is stopped
 * if it is playing, and LoadingScreen receives a new ZSurvivalsGame. Because new ZSurvivalsGame()
 * is evaluated after the reset, the game screen is built with the fresh values already in place.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using NetworkStateManagement;

namespace _meldaLor
{
    /// <summary>
    /// Map choice after "Start Game": each entry starts a new game on its map.
    /// </summary>
    class MapMenuSelect : MenuScreen
    {
        /// <summary>
        /// The title is empty, and the entries appear in the order they are added, with Map 1 at
        /// the top.
        /// </summary>
        public MapMenuSelect()
            : base("")
        {
            MenuEntry mapa1MenuEntry = new MenuEntry("Map 1");
            MenuEntry mapa2MenuEntry = new MenuEntry("Map 2");
            MenuEntry mapa3MenuEntry = new MenuEntry("Map 3");

            mapa1MenuEntry.Selected += mapa1MenuEntrySelected;
            mapa2MenuEntry.Selected += mapa2MenuEntrySelected;
            mapa3MenuEntry.Selected += mapa3MenuEntrySelected;

            MenuEntries.Add(mapa1MenuEntry);
            MenuEntries.Add(mapa2MenuEntry);
            MenuEntries.Add(mapa3MenuEntry);
        }

        /// <summary>
        /// The three handlers differ only in the map number they pass, so any change to starting a
        /// game belongs in empiezaPartida.
        /// </summary>
        void mapa1MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            empiezaPartida(1, e.PlayerIndex);
        }

        void mapa2MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            empiezaPartida(2, e.PlayerIndex);
        }

        void mapa3MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            empiezaPartida(3, e.PlayerIndex);
        }

        void empiezaPartida(int mapa, PlayerIndex playerIndex)
        {
            // The map number is stored before the reset, and reiniciaPartida never touches
            // numeroMapa, so the choice survives it.
            DatoGeneralesStaticos.numeroMapa = mapa;
            reiniciaPartida();

            // The title music stops here; MainMenuScreen starts a new cue when the menus come back.
            if (PressStart.musicStart != null && PressStart.musicStart.IsPlaying)
            {
                // Immediate cuts the cue at once instead of letting it play out while the loading
                // screen runs.
                PressStart.musicStart.Stop(AudioStopOptions.Immediate);
            }

            // playerIndex is the controller that picked the map, and it is passed on to
            // LoadingScreen with the new game screen.
            LoadingScreen.Load(ScreenManager, true, playerIndex, new ZSurvivalsGame());
        }

        /// <summary>
        /// The per-game values start again from their first-game defaults.
        /// </summary>
        public static void reiniciaPartida()
        {
            // Score, the kill total and the final wave go back to zero, money to 500, grenades to
            // 3, and the Colt starts as the main and current weapon with 60 rounds and no
            // secondary weapon.
            DatoGeneralesStaticos.scoreJugador = 0;
            DatoGeneralesStaticos.dineroJugador = 500;
            DatoGeneralesStaticos.zombisMuertosTotalPartida = 0;
            DatoGeneralesStaticos.numeroGranadas = 3;
            DatoGeneralesStaticos.municionArmaPrincipal = 60;
            DatoGeneralesStaticos.municionArmaSecundaria = 0;
            DatoGeneralesStaticos.ArmaPrincipal = tiposArmasGenerales.Colt;
            DatoGeneralesStaticos.ArmaSecundaria = tiposArmasGenerales.ninguna;
            DatoGeneralesStaticos.ArmaActual = tiposArmasGenerales.Colt;
            DatoGeneralesStaticos.llevaArmaPrincipal = true;
            DatoGeneralesStaticos.actualizaArmasJugador = false;
            DatoGeneralesStaticos.mascaraGas = false;
            DatoGeneralesStaticos.mascaraPuesta = false;
            DatoGeneralesStaticos.ponerseMascara = false;
            DatoGeneralesStaticos.bombaEspecial = 0;
            DatoGeneralesStaticos.botiquiPequeño = false;
            DatoGeneralesStaticos.botiquiGrande = false;
            // Health information starts at 10, and every item, bomb and radiation flag is cleared
            // so that nothing from an earlier game carries over.
            DatoGeneralesStaticos.informacionSaludJugador = 10;
            DatoGeneralesStaticos.armamentoExpecialActivo = false;
            DatoGeneralesStaticos.generaExplosionBomba = false;
            DatoGeneralesStaticos.activaExplosionBomba = false;
            DatoGeneralesStaticos.radioactividadActiva = false;
            // The game-over and pause flags are reset here as well, so a game left paused or lost
            // does not start the next one in that state.
            DatoGeneralesStaticos.gameOver = false;
            DatoGeneralesStaticos.numeroOleadaFinal = 0;
            DatoGeneralesStaticos.gameInPaused = false;
            DatoGeneralesStaticos.inMenuPause = false;
        }
    }
}
