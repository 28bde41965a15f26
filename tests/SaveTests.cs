/*
 * Round-trips options, weapon unlocks, local scores and top scores through the save device. It
 * also drives the menus to check when leaving Options writes a save, how P2P score sharing follows
 * the signed-in Live gamer, and that Exit while sharing stops sync, saves and requests quit. Each
 * test works on the static DatoGeneralesStaticos state and a real file under the harness save
 * directory, and cleans up in a finally block, because every test in the collection shares the
 * same statics and game instance.
 */
using System.IO;
using _meldaLor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using NetworkStateManagement;
using SpynDoctor;
using Xunit;

namespace ZSurvivals.Tests
{
    /// <summary>
    /// Joins the Game collection, so these tests share one injected GameHarness and do not run in
    /// parallel with the other classes that touch the same statics.
    /// </summary>
    [Collection("Game")]
    public class SaveTests
    {
        readonly GameHarness h;
        public SaveTests(GameHarness h) { this.h = h; }

        /// <summary>
        /// Full path of the save file the tests check for and delete, built from the harness save
        /// directory with the same container and file name passed to Save and Load.
        /// </summary>
        string Archivo { get { return Path.Combine(h.SaveDir, "meldaLor", "meldaLor"); } }

        /// <summary>
        /// Overwrites the option statics and empties the unlock and local score lists. The tests
        /// call it with 10, 10, true, false, 6 as the baseline, and call it right before a read so
        /// that an assertion can only pass if the load replaced these values.
        /// </summary>
        static void Valores(int sonido, int musica, bool compartir, bool invertido, int sensibilidad)
        {
            DatoGeneralesStaticos.volumenSonido = sonido;
            DatoGeneralesStaticos.volumenMusica = musica;
            DatoGeneralesStaticos.compartirPuntuaciones = compartir;
            DatoGeneralesStaticos.movimientoInvertido = invertido;
            DatoGeneralesStaticos.sensivilidadMando = sensibilidad;
            DatoGeneralesStaticos.armasDesbloqueadasJugadores.Clear();
            DatoGeneralesStaticos.ScoreLocal.Clear();
        }

        /// <summary>
        /// Reads the save back through StarterGame.LeerDatosJuego, selecting storage first as every
        /// save and load in these tests does.
        /// </summary>
        static void Lee()
        {
            StarterGame.SelectStorage();
            StarterGame.saveDevice.Load("meldaLor", "meldaLor", StarterGame.LeerDatosJuego);
        }

        [Fact]
        public void SaveFileRoundTripsEveryField()
        {
            // Deliberately non-baseline values: volumes 3 and 7, sharing off, inverted axis on,
            // sensitivity 9.
            Valores(3, 7, false, true, 9);
            DatoGeneralesStaticos.NombreGamertagJugador = "Tester";
            // The armasBloqueadas assertion below expects the 0, 1, 0 of this entry, which belongs
            // to the current gamertag, to come back into that array.
            DatoGeneralesStaticos.armasDesbloqueadasJugadores.Add(new ArmasDesbloqueadas { nombreJugador = "Tester", arma1 = 0, arma2 = 1, arma3 = 0 });
            DatoGeneralesStaticos.ScoreLocal.Add(new datoTablaLocal { nombre = "Ana", puntuacion = 500 });
            // Top score list 0 gets one entry, Tester with 1234, which is read back below as the
            // first row of that list through fillPageFromFullList.
            DatoGeneralesStaticos.mScores = new TopScoreListContainer(1, 5000);
            DatoGeneralesStaticos.mScores.addEntry(0, new TopScoreEntry("Tester", 1234), DatoGeneralesStaticos.mSyncManager);
            StarterGame.SelectStorage();
            StarterGame.saveDevice.Save("meldaLor", "meldaLor", StarterGame.salvaDatosJuego);
            try
            {
                // Memory is reset to the baseline and mScores is dropped, so the checks below can
                // only succeed if the load restored them from the file.
                Valores(10, 10, true, false, 6);
                DatoGeneralesStaticos.mScores = null;
                Lee();
                Assert.Equal(new[] { 3, 7, 9 }, new[] { DatoGeneralesStaticos.volumenSonido, DatoGeneralesStaticos.volumenMusica, DatoGeneralesStaticos.sensivilidadMando });
                Assert.False(DatoGeneralesStaticos.compartirPuntuaciones);
                Assert.True(DatoGeneralesStaticos.movimientoInvertido);
                Assert.Equal(new[] { 0, 1, 0 }, DatoGeneralesStaticos.armasBloqueadas);
                Assert.Equal("Ana", Assert.Single(DatoGeneralesStaticos.ScoreLocal).nombre);
                TopScoreEntry[] pagina = new TopScoreEntry[1];
                DatoGeneralesStaticos.mScores.fillPageFromFullList(0, 0, pagina);
                Assert.Equal(1234, pagina[0].Score);
            }
            finally
            {
                // Puts back the baseline options, Guest and armasBloqueadas 1, 1, 1, which is the
                // value a failed read leaves, and removes the file so later tests start with no
                // save.
                Valores(10, 10, true, false, 6);
                DatoGeneralesStaticos.NombreGamertagJugador = "Guest";
                DatoGeneralesStaticos.armasBloqueadas = new[] { 1, 1, 1 };
                File.Delete(Archivo);
            }
        }

        [Fact]
        public void DamagedSaveFileGivesTheDefaults()
        {
            StarterGame.SelectStorage();
            // Writes an arbitrary three-byte body in place of a real save, so that reading it
            // cannot succeed.
            StarterGame.saveDevice.Save("meldaLor", "meldaLor", s => s.Write(new byte[] { 7, 0, 0 }, 0, 3));
            // mScores, armasBloqueadas and seHaCargadoDatos are preset to values that a failed
            // read must change, so each assertion shows that the fallback ran.
            DatoGeneralesStaticos.mScores = null;
            DatoGeneralesStaticos.armasBloqueadas = new[] { 0, 0, 0 };
            DatoGeneralesStaticos.seHaCargadoDatos = true;
            try
            {
                Lee();
                Assert.False(DatoGeneralesStaticos.seHaCargadoDatos);
                Assert.Equal(0, DatoGeneralesStaticos.mScores.getFullListSize(0));
                Assert.Equal(new[] { 1, 1, 1 }, DatoGeneralesStaticos.armasBloqueadas);
                Assert.Equal(10, DatoGeneralesStaticos.volumenSonido);
            }
            finally
            {
                File.Delete(Archivo);
            }
        }

        [Fact]
        public void OptionsAreSavedWhenLeftAndReadBack()
        {
            h.ToMainMenu();
            DatoGeneralesStaticos.seHaCargadoDatos = true;
            // Trial simulation is off for the test and is set back to true in finally, the state
            // the rest of the collection runs in.
            Guide.SimulateTrialMode = false;
            try
            {
                h.Choose("Options");
                // Left in the freshly opened Options menu is expected to lower the music volume by
                // one step, from the baseline 10 to the 9 asserted below.
                h.Press(Keys.Left);
                h.Choose("Invert Y Axis");
                h.Press(Keys.Escape);
                // Waits, up to the harness limit of 60, for MainMenuScreen to be on top of the
                // screen stack again; leaving Options is what writes the save.
                Assert.True(h.Until(() => h.ScreenManager.GetScreens()[h.ScreenManager.GetScreens().Length - 1] is MainMenuScreen, 60));
                // Resetting before Lee means the music volume 9 and the inverted axis can only
                // come from the file written on leaving Options.
                Valores(10, 10, true, false, 6);
                Lee();
                Assert.Equal(9, DatoGeneralesStaticos.volumenMusica);
                Assert.True(DatoGeneralesStaticos.movimientoInvertido);
            }
            finally
            {
                Guide.SimulateTrialMode = true;
                Valores(10, 10, true, false, 6);
                File.Delete(Archivo);
            }
        }

        [Fact]
        public void OptionsFromPauseAreNotSaved()
        {
            h.ToMainMenu();
            DatoGeneralesStaticos.seHaCargadoDatos = true;
            // With the pause flag set, leaving Options must not write the file; the test expects
            // actualizaSensivilidadMando to be raised instead.
            DatoGeneralesStaticos.inMenuPause = true;
            Guide.SimulateTrialMode = false;
            try
            {
                h.Choose("Options");
                h.Press(Keys.Escape);
                Assert.True(h.Until(() => h.ScreenManager.GetScreens()[h.ScreenManager.GetScreens().Length - 1] is MainMenuScreen, 60));
                Assert.False(File.Exists(Archivo));
                Assert.True(DatoGeneralesStaticos.actualizaSensivilidadMando);
            }
            finally
            {
                Guide.SimulateTrialMode = true;
                DatoGeneralesStaticos.inMenuPause = false;
                DatoGeneralesStaticos.actualizaSensivilidadMando = false;
            }
        }

        [Fact]
        public void SharingStartsForLiveGamerAndStopsFromOptions()
        {
            h.ToMainMenu();
            DatoGeneralesStaticos.seHaCargadoDatos = true;
            Guide.SimulateTrialMode = false;
            // Signs Tester in on pad one. Setting testDelJugador makes the main menu examine the
            // player again, and two frames give it time to enable score sync and the P2P
            // permission.
            Gamer.SignedInGamers.SignIn(PlayerIndex.One, "Tester", true, true);
            try
            {
                MainMenuScreen.testDelJugador = true;
                h.Frames(2);
                Assert.True(DatoGeneralesStaticos.mSyncManager.Enabled);
                Assert.True(DatoGeneralesStaticos.GamerTagPermitidoP2P);
                h.Choose("Options");
                // Toggles sharing off from its baseline of on; sync only stops after Escape closes
                // Options and two more frames run.
                h.Choose("High Score P2P");
                Assert.False(DatoGeneralesStaticos.compartirPuntuaciones);
                h.Press(Keys.Escape);
                h.Frames(2);
                Assert.False(DatoGeneralesStaticos.mSyncManager.Enabled);

                // Another Live profile takes the pad: sharing stays off.
                Gamer.SignedInGamers.SignIn(PlayerIndex.One, "Otro", true, true);
                MainMenuScreen.testDelJugador = true;
                h.Frames(2);
                Assert.Equal("Otro", DatoGeneralesStaticos.NombreGamertagJugador);
                Assert.False(DatoGeneralesStaticos.mSyncManager.Enabled);
            }
            finally
            {
                // Undoes the sign-in and player state; a save file exists only if one was written,
                // so its deletion is guarded.
                Gamer.SignedInGamers.SignOut(PlayerIndex.One);
                Guide.SimulateTrialMode = true;
                DatoGeneralesStaticos.NombreGamertagJugador = "Guest";
                DatoGeneralesStaticos.signedJugador = null;
                Valores(10, 10, true, false, 6);
                if (File.Exists(Archivo))
                    File.Delete(Archivo);
            }
        }

        [Fact]
        public void ExitWhileSharingSavesAndQuitsFromTheStopCallback()
        {
            h.ToMainMenu();
            DatoGeneralesStaticos.seHaCargadoDatos = true;
            Guide.SimulateTrialMode = false;
            Gamer.SignedInGamers.SignIn(PlayerIndex.One, "Tester", true, true);
            // The harness keeps a running count of exit requests, so the count is taken first to
            // check that exactly one more is made.
            int salidas = h.ExitRequests;
            try
            {
                MainMenuScreen.testDelJugador = true;
                h.Frames(2);
                Assert.True(DatoGeneralesStaticos.mSyncManager.Enabled);
                h.Choose("Exit");
                // One frame is enough: within it the test expects the sync to stop, followed by
                // the save, the exit request and the release of ZSurvivalsGame.engine.
                h.Frames(1);
                Assert.False(DatoGeneralesStaticos.mSyncManager.Enabled);
                Assert.Equal(salidas + 1, h.ExitRequests);
                Assert.True(File.Exists(Archivo));
                Assert.Null(ZSurvivalsGame.engine);
            }
            finally
            {
                // Exit leaves the sound engine null, so sound is reloaded through the harness for
                // the tests that follow.
                h.Do(() => ZSurvivalsGame.LoadSonidoJuego());
                Gamer.SignedInGamers.SignOut(PlayerIndex.One);
                Guide.SimulateTrialMode = true;
                DatoGeneralesStaticos.NombreGamertagJugador = "Guest";
                DatoGeneralesStaticos.signedJugador = null;
                if (File.Exists(Archivo))
                    File.Delete(Archivo);
            }
        }
    }
}
