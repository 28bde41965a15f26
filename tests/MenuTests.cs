/*
 * Tests for the menu screens, run one at a time against a shared game harness that drives frames,
 * key presses and menu choices. Each test starts from the main menu, acts through `h`, then checks
 * either the top screen or private fields read by reflection through `Campo`. Many tests write
 * static game state in `DatoGeneralesStaticos` or sign in gamers. Their `finally` blocks put that
 * state back, because later tests in the same collection see the same statics.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using _meldaLor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using NetworkStateManagement;
using PerformanceMeasuring.GameDebugTools;
using Xunit;

namespace ZSurvivals.Tests
{
    [Collection("Game")]
    public class MenuTests
    {
        readonly GameHarness h;
        public MenuTests(GameHarness h) { this.h = h; }

        /// <summary>
        /// Reads a private instance field by walking from the runtime type up its base types until
        /// one declares it. If no type in the chain declares the name, `t` becomes null and the
        /// loop throws `NullReferenceException`.
        /// </summary>
        static object Campo(object o, string nombre)
        {
            Type t = o.GetType();
            while (t.GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance) == null)
                t = t.BaseType;
            return t.GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// True once the last screen is a `T` and is `Active`, not still transitioning. The check
        /// is polled through `h.Until` with a limit of 120, so a screen that never settles makes
        /// the assertion fail instead of hanging.
        /// </summary>
        bool Arriba<T>() where T : GameScreen
        {
            return h.Until(() => h.ScreenManager.GetScreens().Last() is T && h.ScreenManager.GetScreens().Last().ScreenState == ScreenState.Active, 120);
        }

        [Fact]
        public void CreditsOpensAndCloses()
        {
            h.ToMainMenu();
            h.Choose("Credits");
            Assert.IsType<creditsMenuScreen>(h.Screens.Last());
            h.Press(Keys.Escape);
            Assert.True(Arriba<MainMenuScreen>());
        }

        [Fact]
        public void OtherGamesPagesThroughThreePages()
        {
            h.ToMainMenu();
            h.Choose("Other Games");
            PropagandaMenuScreen otros = h.Top<PropagandaMenuScreen>();
            // Three presses from the first page ask for one page more than exists. The expected
            // index 2 shows that the page number stops at the third page (indexes 0 to 2) rather
            // than wrapping.
            h.Press(Keys.Right); h.Press(Keys.Right); h.Press(Keys.Right);
            Assert.Equal(2, h.Do(() => Campo(otros, "numeroPantalla")));
            h.Press(Keys.Left);
            Assert.Equal(1, h.Do(() => Campo(otros, "numeroPantalla")));
            h.Press(Keys.Escape);
            Assert.True(Arriba<MainMenuScreen>());
        }

        [Fact]
        public void ControlsOpensFromOptionsAndCloses()
        {
            h.ToMainMenu();
            h.Choose("Options");
            Assert.True(Arriba<OptionsMenuScreen>());
            h.Choose("Controls");
            Assert.True(Arriba<ControlsMenuScreen>());
            h.Press(Keys.Escape);
            Assert.True(Arriba<OptionsMenuScreen>());
            h.Press(Keys.Escape);
            Assert.True(Arriba<MainMenuScreen>());
        }

        [Fact]
        public void HighScoresShowsTheSharedListAndCloses()
        {
            h.ToMainMenu();
            // A fresh container replaces any scores left by other tests. The two entries are added
            // lowest first, so the expected order "900, 700" checks that the board shows them by
            // descending score.
            DatoGeneralesStaticos.mScores = new SpynDoctor.TopScoreListContainer(1, 5000);
            DatoGeneralesStaticos.mScores.addEntry(0, new SpynDoctor.TopScoreEntry("Ana", 700), null);
            DatoGeneralesStaticos.mScores.addEntry(0, new SpynDoctor.TopScoreEntry("Bea", 900), null);
            h.Choose("High Scores");
            Assert.True(Arriba<ScoreBoardMenu>());
            var pagina = (SpynDoctor.TopScoreEntry[])h.Do(() => Campo(h.Screens.Last(), "pagina"));
            // `pagina` is a fixed-size page with null slots past the real entries, so nulls are
            // filtered out before comparing.
            Assert.Equal(new[] { "Bea 900", "Ana 700" }, pagina.Where(p => p != null).Select(p => p.Gamertag + " " + p.Score));
            h.Press(Keys.Escape);
            Assert.True(Arriba<MainMenuScreen>());
        }

        [Fact]
        public void BuyWithAProfileOffLiveShowsSignInMessageOnly()
        {
            h.ToMainMenu();
            SignedInGamer local = Gamer.SignedInGamers.SignIn(PlayerIndex.One, "Local", false, false);
            try
            {
                h.Choose("Buy");
                // The choice records the signed-in profile even though this profile is not on
                // Live, but it leaves `realizarCompra` false.
                Assert.Same(local, DatoGeneralesStaticos.signedJugador);
                Assert.False(DatoGeneralesStaticos.realizarCompra);
            }
            finally
            {
                Gamer.SignedInGamers.SignOut(PlayerIndex.One);
                // Signing out alone does not clear the static reference to the profile, so it is
                // reset here as well.
                DatoGeneralesStaticos.signedJugador = null;
            }
        }

        [Fact]
        public void BuyWithLiveGamerOpensMarketplaceAndStaysTrial()
        {
            h.ToMainMenu();
            Gamer.SignedInGamers.SignIn(PlayerIndex.One, "Tester", true, true);
            try
            {
                h.Choose("Buy");
                // The purchase flag is raised, but the game stays in trial mode, since the choice
                // only opens the marketplace.
                Assert.True(DatoGeneralesStaticos.realizarCompra);
                Assert.True(Guide.IsTrialMode);
            }
            finally
            {
                Gamer.SignedInGamers.SignOut(PlayerIndex.One);
                DatoGeneralesStaticos.signedJugador = null;
                DatoGeneralesStaticos.realizarCompra = false;
            }
        }

        [Fact]
        public void MessageBoxAcceptsWithEnter()
        {
            h.ToMainMenu();
            bool aceptado = false;
            MessageBoxScreen caja = h.Do(() => new MessageBoxScreen("Quit?"));
            caja.Accepted += (s, e) => aceptado = true;
            h.Do(() => h.ScreenManager.AddScreen(caja, PlayerIndex.One));
            // Two frames let the newly added box become the active screen before Enter is sent;
            // without them the key press could arrive before the box takes input.
            h.Frames(2);
            h.Press(Keys.Enter);
            Assert.True(aceptado);
            Assert.True(h.Until(() => !h.ScreenManager.GetScreens().Contains(caja), 60));
        }

        [Fact]
        public void NetworkErrorScreenNamesTrialModeAndCloses()
        {
            h.ToMainMenu();
            // `GamerPrivilegeException` is mapped to the trial-mode message when the screen is
            // built, before it is ever shown.
            NetworkErrorScreen error = h.Do(() => new NetworkErrorScreen(new GamerPrivilegeException()));
            Assert.Equal(Resources.ErrorTrialMode, Campo(error, "message"));
            // A null controlling player lets input from any player close the screen.
            h.Do(() => h.ScreenManager.AddScreen(error, null));
            h.Frames(2);
            h.Press(Keys.Escape);
            Assert.True(h.Until(() => !h.ScreenManager.GetScreens().Contains(error), 60));
        }

        [Fact]
        public void DebugManagerLoadsFontAndWhitePixel()
        {
            DebugManager debug = h.Do(() => new DebugManager(h.Game, "fonts/FontBlanco"));
            try
            {
                h.Do(() => debug.Initialize());
                // `Initialize` registers the manager as a game service. The `finally` block
                // removes it because `GameServiceContainer.AddService` throws if the same type is
                // added twice by a later test.
                Assert.Same(debug, h.Game.Services.GetService(typeof(DebugManager)));
                Assert.NotNull(debug.DebugFont);
                Assert.Equal(1, debug.WhiteTexture.Width);
                Assert.False(debug.Enabled || debug.Visible);
            }
            finally
            {
                h.Game.Services.RemoveService(typeof(DebugManager));
            }
        }

        [Fact]
        public void FinalScoresKeepTopTenShareTheEntryAndGoBackToTitle()
        {
            h.ToMainMenu();
            // Seeds a full local table of ten entries with scores from 1000 down to 100.
            for (int i = 10; i > 0; i--)
                DatoGeneralesStaticos.ScoreLocal.Add(new datoTablaLocal { nombre = "Ana", puntuacion = i * 100 });
            DatoGeneralesStaticos.scoreJugador = 500; DatoGeneralesStaticos.dineroJugador = 50;
            DatoGeneralesStaticos.zombisMuertosTotalPartida = 5; DatoGeneralesStaticos.numeroOleadaFinal = 2;
            DatoGeneralesStaticos.NombreGamertagJugador = "Tester";
            DatoGeneralesStaticos.GamerTagPermitidoP2P = true;
            DatoGeneralesStaticos.mScores = new SpynDoctor.TopScoreListContainer(1, 5000);
            DatoGeneralesStaticos.armasBloqueadas = new[] { 0, 1, 1 };
            try
            {
                ScoreFinalMenuScreen final = h.Do(() => new ScoreFinalMenuScreen(ZSurvivalsGame.soundBank));
                h.Do(() => h.ScreenManager.AddScreen(final, PlayerIndex.One));
                // The final-score screen only accepts input once `puedeSalir` is set, which can
                // take up to 420 polls, so Enter is sent only after that.
                Assert.True(h.Until(() => final.puedeSalir, 420));
                h.Press(Keys.Enter);
                // The expected 557 is the sum of the four values set above (500 + 50 + 5 + 2).
                Assert.Equal(557, DatoGeneralesStaticos.totalScoreJugador);
                // 557 goes in between 600 and 500, and the table stays at ten entries, so the old
                // lowest entry of 100 drops off.
                Assert.Equal(new[] { 1000, 900, 800, 700, 600, 557, 500, 400, 300, 200 }, DatoGeneralesStaticos.ScoreLocal.Select(d => d.puntuacion));
                Assert.Equal(1, DatoGeneralesStaticos.mScores.getFullListSize(0));
                ArmasDesbloqueadas armas = DatoGeneralesStaticos.armasDesbloqueadasJugadores[0];
                // The unlocked weapons are recorded under the player's gamertag with the values
                // from `armasBloqueadas` set above, {0, 1, 1}.
                Assert.Equal(("Tester", 0, 1, 1), (armas.nombreJugador, armas.arma1, armas.arma2, armas.arma3));
                // Leaving the final-score screen rebuilds the stack as exactly the title screen
                // with the main menu on top.
                Assert.True(h.Until(() => h.ScreenManager.GetScreens().Select(p => p.GetType()).SequenceEqual(new[] { typeof(PressStart), typeof(MainMenuScreen) }), 120));
                Assert.NotNull(ZSurvivalsGame.soundBank);
            }
            finally
            {
                DatoGeneralesStaticos.ScoreLocal.Clear();
                DatoGeneralesStaticos.armasDesbloqueadasJugadores.Clear();
                DatoGeneralesStaticos.armasBloqueadas = new[] { 1, 1, 1 };
                DatoGeneralesStaticos.NombreGamertagJugador = "Guest";
                DatoGeneralesStaticos.GamerTagPermitidoP2P = false;
                DatoGeneralesStaticos.scoreJugador = 0; DatoGeneralesStaticos.dineroJugador = 500;
                DatoGeneralesStaticos.zombisMuertosTotalPartida = 0; DatoGeneralesStaticos.numeroOleadaFinal = 0;
            }
        }

        [Fact]
        public void ExitInTrialReleasesAudioAndQuitsWithoutSaving()
        {
            h.ToMainMenu();
            // The save file is deleted first, so the final `File.Exists` check shows that quitting
            // in trial wrote nothing.
            string archivo = Path.Combine(h.SaveDir, "meldaLor", "meldaLor");
            if (File.Exists(archivo))
                File.Delete(archivo);
            int salidas = h.ExitRequests;
            try
            {
                h.Choose("Exit");
                Assert.Equal(salidas + 1, h.ExitRequests);
                Assert.Null(ZSurvivalsGame.engine);
                Assert.Null(ZSurvivalsGame.soundBank);
                Assert.Null(PressStart.musicStart);
                Assert.False(File.Exists(archivo));
            }
            finally
            {
                // Exiting nulls the audio engine, sound bank and title music, so they are reloaded
                // for the tests that follow.
                h.Do(() => ZSurvivalsGame.LoadSonidoJuego());
            }
        }
    }
}
