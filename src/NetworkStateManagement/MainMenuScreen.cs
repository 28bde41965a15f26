/*
 * Builds the main menu, hooks each entry to a handler that pushes another screen, opens the
 * marketplace or shuts the game down, and starts the title music if no title cue is playing. The
 * static flag testDelJugador makes HandleInput call compruebaElJugador once the save device is
 * ready. That method loads saved data or sets defaults, settles the player's gamertag and weapon
 * unlocks, and starts or stops the score sync manager. Options and High Scores do a lighter load
 * of their own. Exit saves outside trial mode, disposes the audio objects and quits, after the
 * sync manager stops if it is running.
 */
#region Using Statements
using System;
using _meldaLor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using EasyStorage;
using Microsoft.Xna.Framework.Audio;
using SpynDoctor;
#endregion

namespace NetworkStateManagement
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
        #region Initialization

        /// <summary>
        /// Static, so each new MainMenuScreen replaces the reference. It only gets a handler, and
        /// is only added to the menu, when the game is in trial mode at construction time.
        /// </summary>
        public static MenuEntry buyEntry;
        /// <summary>
        /// Both audio categories are fetched and set in HandleInput after compruebaElJugador has
        /// loaded the data.
        /// </summary>
        private AudioCategory fxVolumen;
        private AudioCategory musicVolumen;

        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public MainMenuScreen()
            : base("")
        {
            // Create our menu entries.
            MenuEntry playGameMenuEntry = new MenuEntry("Start Game");

            MenuEntry optionsMenuEntry = new MenuEntry("Options");
            MenuEntry highScoreEntry = new MenuEntry("High Scores");
            MenuEntry creditsMenuEntry = new MenuEntry("Credits");
            MenuEntry otherGamesMenuEntry = new MenuEntry("Other Games");
            MainMenuScreen.buyEntry = new MenuEntry("Buy");
            MenuEntry exitMenuEntry = new MenuEntry("Exit");

            // Hook up menu event handlers.
            playGameMenuEntry.Selected += startGameMenuEntrySelected;

            optionsMenuEntry.Selected += optionsMenuEntrySelected;
            highScoreEntry.Selected += highScoresMenuEntrySelected;
            creditsMenuEntry.Selected += creditsMenuEntrySelected;
            otherGamesMenuEntry.Selected += otherGamesMenuEntrySelected;
            // Trial mode is read once here. If it changes while this screen is open, the Buy entry
            // stays as it was until a new MainMenuScreen is built.
            if (Guide.IsTrialMode)
            {
                MainMenuScreen.buyEntry.Selected += buyMenuEntrySelected;
            }
            exitMenuEntry.Selected += exitMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(playGameMenuEntry);
         
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(highScoreEntry);
            MenuEntries.Add(creditsMenuEntry);
            MenuEntries.Add(otherGamesMenuEntry);
            if (Guide.IsTrialMode)
            {
                MenuEntries.Add(MainMenuScreen.buyEntry);
            }
            MenuEntries.Add(exitMenuEntry);

            // A new cue is fetched only when a sound bank exists and no title cue is playing.
            // Coming back to this menu therefore does not stack a second copy of the music, and
            // after Exit has nulled the sound bank nothing is played.
            if (ZSurvivalsGame.soundBank != null && (PressStart.musicStart == null || !PressStart.musicStart.IsPlaying))
            {
                PressStart.musicStart = ZSurvivalsGame.soundBank.GetCue("musicStart");
                PressStart.musicStart.Play();
            }
        }

        /// <summary>
        /// Runs only from HandleInput. It clears testDelJugador first, so one request from the flag
        /// leads to one check. It reads the gamer on DatoGeneralesStaticos.mandoJugador, sets that
        /// gamer's presence to the main menu, then branches on whether data has already been
        /// loaded.
        /// </summary>
        private void compruebaElJugador()
        {
            testDelJugador = false;
            // The SignedInGamers indexer gives null when no profile is signed in on that
            // controller, which is the Guest case throughout this method.
            DatoGeneralesStaticos.signedJugador = Gamer.SignedInGamers[DatoGeneralesStaticos.mandoJugador];
            if (DatoGeneralesStaticos.signedJugador != null)
            {
                DatoGeneralesStaticos.signedJugador.Presence.PresenceMode = GamerPresenceMode.MainMenu;
            }

            // First pass. Saved data is loaded if a save file exists; otherwise an empty score
            // container is made and the three special weapons are locked (set to 1).
            if (!DatoGeneralesStaticos.seHaCargadoDatos)
            {
                if (StarterGame.saveDevice.FileExists(DatoGeneralesStaticos.archivoDatos, DatoGeneralesStaticos.archivoDatos))
                {
                    DatoGeneralesStaticos.seHaCargadoDatos = true;
                    // seHaCargadoDatos is set in both branches before anything else, so a later
                    // call always takes the already-loaded branch instead of loading again.
                    StarterGame.saveDevice.Load(DatoGeneralesStaticos.archivoDatos, DatoGeneralesStaticos.archivoDatos, StarterGame.LeerDatosJuego);
                }
                else
                {
                    DatoGeneralesStaticos.seHaCargadoDatos = true;
                    if (DatoGeneralesStaticos.mScores == null)
                    {
                        // A container is created only if none exists yet, so one that was already
                        // set is kept.
                        DatoGeneralesStaticos.mScores = new TopScoreListContainer(1, 5000);
                    }
                    DatoGeneralesStaticos.armasBloqueadas[0] = 1;
                    DatoGeneralesStaticos.armasBloqueadas[1] = 1;
                    DatoGeneralesStaticos.armasBloqueadas[2] = 1;
                }

                // When score sharing is on, the sync manager runs only for a gamer signed in to
                // Live with the online sessions privilege, and never in trial mode. Each start or
                // stop is skipped while the manager reports isStopping, so a shutdown in progress
                // is not interrupted.
                if (DatoGeneralesStaticos.compartirPuntuaciones)
                {
                    if (DatoGeneralesStaticos.signedJugador != null)
                    {
                        
                        DatoGeneralesStaticos.NombreGamertagJugador = DatoGeneralesStaticos.signedJugador.Gamertag; 
                        
                        if (DatoGeneralesStaticos.signedJugador.IsSignedInToLive && DatoGeneralesStaticos.signedJugador.Privileges.AllowOnlineSessions)
                        {
                            DatoGeneralesStaticos.GamerTagPermitidoP2P = true;
                            if (!DatoGeneralesStaticos.mSyncManager.isStopping())
                            {
                                if (!DatoGeneralesStaticos.mSyncManager.Enabled)
                                {

                                    if (!Guide.IsTrialMode)
                                    {
                                        DatoGeneralesStaticos.mSyncManager.start(DatoGeneralesStaticos.signedJugador, DatoGeneralesStaticos.mScores);
                                    }
                                    else
                                    {
                                        DatoGeneralesStaticos.GamerTagPermitidoP2P = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            DatoGeneralesStaticos.GamerTagPermitidoP2P = false;
                            if (!DatoGeneralesStaticos.mSyncManager.isStopping())
                            {
                                if (DatoGeneralesStaticos.mSyncManager.Enabled)
                                {
                                    DatoGeneralesStaticos.mSyncManager.stop();
                                }
                            }
                        }
                    }
                    else
                    {
                        DatoGeneralesStaticos.GamerTagPermitidoP2P = false;
                        // With no profile, the name falls back to "Guest". Later passes use that
                        // same name as the key when they look up unlocks.
                        DatoGeneralesStaticos.NombreGamertagJugador = "Guest";
                        if (!DatoGeneralesStaticos.mSyncManager.isStopping())
                        {
                            if (DatoGeneralesStaticos.mSyncManager.Enabled)
                            {
                                DatoGeneralesStaticos.mSyncManager.stop();
                            }
                        }
                    }
                }
                else
                {
                    // With sharing off, any running sync is stopped, but the player name is still
                    // refreshed for the unlock lookup.
                    DatoGeneralesStaticos.GamerTagPermitidoP2P = false;
                    if (!DatoGeneralesStaticos.mSyncManager.isStopping())
                    {
                        if (DatoGeneralesStaticos.mSyncManager.Enabled)
                        {
                            DatoGeneralesStaticos.mSyncManager.stop();
                        }
                    }
                    if (DatoGeneralesStaticos.signedJugador != null)
                    {
                        DatoGeneralesStaticos.NombreGamertagJugador = DatoGeneralesStaticos.signedJugador.Gamertag;
                    }
                    else
                    {
                        DatoGeneralesStaticos.NombreGamertagJugador = "Guest";
                    }
                }
            }
            else
            {
                //El juego ya se ha cargado
                if (DatoGeneralesStaticos.compartirPuntuaciones)
                {
                    // Unlike the first pass, GamerTagPermitidoP2P is set true only where sync is
                    // actually started. It is cleared only where a running sync is stopped, or
                    // where trial mode blocks the start. The name is not refreshed here; that
                    // happens in the unlock step below.
                    if (DatoGeneralesStaticos.signedJugador != null)
                    {
                        if (DatoGeneralesStaticos.signedJugador.IsSignedInToLive && DatoGeneralesStaticos.signedJugador.Privileges.AllowOnlineSessions)
                        {
                            if (!DatoGeneralesStaticos.mSyncManager.isStopping())
                            {
                                if (!DatoGeneralesStaticos.mSyncManager.Enabled)
                                {
                                    if (!Guide.IsTrialMode)
                                    {
                                        DatoGeneralesStaticos.GamerTagPermitidoP2P = true;
                                        DatoGeneralesStaticos.mSyncManager.start(DatoGeneralesStaticos.signedJugador, DatoGeneralesStaticos.mScores);
                                    }
                                    else
                                    {
                                        DatoGeneralesStaticos.GamerTagPermitidoP2P = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            DatoGeneralesStaticos.GamerTagPermitidoP2P = false;
                            if (!DatoGeneralesStaticos.mSyncManager.isStopping())
                            {
                                if (DatoGeneralesStaticos.mSyncManager.Enabled)
                                {
                                    DatoGeneralesStaticos.mSyncManager.stop();
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!DatoGeneralesStaticos.mSyncManager.isStopping())
                        {
                            if (DatoGeneralesStaticos.mSyncManager.Enabled)
                            {
                                DatoGeneralesStaticos.GamerTagPermitidoP2P = false;
                                DatoGeneralesStaticos.mSyncManager.stop();
                            }
                        }
                    }
                }
                else
                {
                    if (!DatoGeneralesStaticos.mSyncManager.isStopping())
                    {
                        if (DatoGeneralesStaticos.mSyncManager.Enabled)
                        {
                            DatoGeneralesStaticos.GamerTagPermitidoP2P = false;
                            DatoGeneralesStaticos.mSyncManager.stop();
                        }
                    }
                }

                // Unlocks are resolved again on each pass. With no profile, all three slots reset
                // to 1 and then take the values of any record named "Guest".
                if (DatoGeneralesStaticos.signedJugador == null)
                {
                    DatoGeneralesStaticos.armasBloqueadas[0] = 1;
                    DatoGeneralesStaticos.armasBloqueadas[1] = 1;
                    DatoGeneralesStaticos.armasBloqueadas[2] = 1;
                    DatoGeneralesStaticos.NombreGamertagJugador = "Guest";
                    if (DatoGeneralesStaticos.armasDesbloqueadasJugadores != null)
                    {
                        // The loop does not break, so when several records share a name the last
                        // match wins. For example, with two "Guest" records whose arma1 values are
                        // 0 and then 1, armasBloqueadas[0] ends as 1.
                        foreach (ArmasDesbloqueadas arma in DatoGeneralesStaticos.armasDesbloqueadasJugadores)
                        {
                            if (arma.nombreJugador == DatoGeneralesStaticos.NombreGamertagJugador)
                            {
                                DatoGeneralesStaticos.armasBloqueadas[0] = arma.arma1;
                                DatoGeneralesStaticos.armasBloqueadas[1] = arma.arma2;
                                DatoGeneralesStaticos.armasBloqueadas[2] = arma.arma3;
                            }
                        }
                    }
                }
                else
                {
                    // A different gamertag from the last pass, such as another profile signing in,
                    // resets the unlocks, loads the new player's record, and decides again whether
                    // sync should run.
                    if (DatoGeneralesStaticos.signedJugador.Gamertag != DatoGeneralesStaticos.NombreGamertagJugador)
                    {
                        DatoGeneralesStaticos.armasBloqueadas[0] = 1;
                        DatoGeneralesStaticos.armasBloqueadas[1] = 1;
                        DatoGeneralesStaticos.armasBloqueadas[2] = 1;
                        DatoGeneralesStaticos.NombreGamertagJugador = DatoGeneralesStaticos.signedJugador.Gamertag;
                        if (DatoGeneralesStaticos.armasDesbloqueadasJugadores != null)
                        {
                            foreach (ArmasDesbloqueadas arma in DatoGeneralesStaticos.armasDesbloqueadasJugadores)
                            {
                                if (arma.nombreJugador == DatoGeneralesStaticos.NombreGamertagJugador)
                                {
                                    DatoGeneralesStaticos.armasBloqueadas[0] = arma.arma1;
                                    DatoGeneralesStaticos.armasBloqueadas[1] = arma.arma2;
                                    DatoGeneralesStaticos.armasBloqueadas[2] = arma.arma3;
                                }
                            }
                        }

                        // Same rule as the first pass: sharing on, Live sign-in and the online
                        // sessions privilege. Trial mode still blocks the start.
                        if (DatoGeneralesStaticos.compartirPuntuaciones && DatoGeneralesStaticos.signedJugador.IsSignedInToLive && DatoGeneralesStaticos.signedJugador.Privileges.AllowOnlineSessions)
                        {
                            DatoGeneralesStaticos.GamerTagPermitidoP2P = true;
                            if (!DatoGeneralesStaticos.mSyncManager.isStopping())
                            {
                                if (!DatoGeneralesStaticos.mSyncManager.Enabled)
                                {
                                    if (!Guide.IsTrialMode)
                                    {
                                        DatoGeneralesStaticos.mSyncManager.start(DatoGeneralesStaticos.signedJugador, DatoGeneralesStaticos.mScores);
                                    }
                                    else
                                    {
                                        DatoGeneralesStaticos.GamerTagPermitidoP2P = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (!DatoGeneralesStaticos.mSyncManager.isStopping())
                            {
                                if (DatoGeneralesStaticos.mSyncManager.Enabled)
                                {
                                    DatoGeneralesStaticos.GamerTagPermitidoP2P = false;
                                    DatoGeneralesStaticos.mSyncManager.stop();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same player as before. The unlocks are rebuilt from the list only when
                        // the list exists; otherwise the current armasBloqueadas values are left
                        // untouched.
                        if (DatoGeneralesStaticos.armasDesbloqueadasJugadores != null)
                        {
                            DatoGeneralesStaticos.armasBloqueadas[0] = 1;
                            DatoGeneralesStaticos.armasBloqueadas[1] = 1;
                            DatoGeneralesStaticos.armasBloqueadas[2] = 1;
                            foreach (ArmasDesbloqueadas arma in DatoGeneralesStaticos.armasDesbloqueadasJugadores)
                            {
                                if (arma.nombreJugador == DatoGeneralesStaticos.NombreGamertagJugador)
                                {
                                    DatoGeneralesStaticos.armasBloqueadas[0] = arma.arma1;
                                    DatoGeneralesStaticos.armasBloqueadas[1] = arma.arma2;
                                    DatoGeneralesStaticos.armasBloqueadas[2] = arma.arma3;
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Handle Input / Menu Event Handlers


        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        void startGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Starting a game goes through map selection, with control tied to the controller that
            // chose the entry.
            ScreenManager.AddScreen(new MapMenuSelect(), e.PlayerIndex);            
        }


        /// <summary>
        /// Event handler for when the Options menu entry is selected.
        /// </summary>
        void optionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // A lazy load for when Options is opened before compruebaElJugador has run. Unlike
            // that method, it skips loading in trial mode and leaves unlocks, name and sync alone.
            // Setting the flag still sends the later player check into its already-loaded branch.
            if (!DatoGeneralesStaticos.seHaCargadoDatos)
            {
                DatoGeneralesStaticos.seHaCargadoDatos = true;

                if (StarterGame.saveDevice.FileExists(DatoGeneralesStaticos.archivoDatos, DatoGeneralesStaticos.archivoDatos) && !Guide.IsTrialMode)
                {
                    StarterGame.saveDevice.Load(DatoGeneralesStaticos.archivoDatos, DatoGeneralesStaticos.archivoDatos, StarterGame.LeerDatosJuego);
                }
                else
                {
                    if (DatoGeneralesStaticos.mScores == null)
                    {
                        DatoGeneralesStaticos.mScores = new TopScoreListContainer(1, 5000);
                    }
                }
            }
            ScreenManager.AddScreen(new OptionsMenuScreen(), e.PlayerIndex);           
        }

        /// <summary>
        /// Same lazy load as Options, so the score board has a container even when nothing has been
        /// loaded yet.
        /// </summary>
        void highScoresMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (!DatoGeneralesStaticos.seHaCargadoDatos)
            {
                DatoGeneralesStaticos.seHaCargadoDatos = true;

                if (StarterGame.saveDevice.FileExists(DatoGeneralesStaticos.archivoDatos, DatoGeneralesStaticos.archivoDatos) && !Guide.IsTrialMode)
                {
                    StarterGame.saveDevice.Load(DatoGeneralesStaticos.archivoDatos, DatoGeneralesStaticos.archivoDatos, StarterGame.LeerDatosJuego);
                }
                else
                {
                    if (DatoGeneralesStaticos.mScores == null)
                    {
                        DatoGeneralesStaticos.mScores = new TopScoreListContainer(1, 5000);
                    }
                }
            }
            ScreenManager.AddScreen(new ScoreBoardMenu(), e.PlayerIndex);           
        }


        void creditsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new creditsMenuScreen(), e.PlayerIndex);           
        }


        void otherGamesMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new PropagandaMenuScreen(), e.PlayerIndex);   
        }

        
        /// <summary>
        /// Overwrites the shared signedJugador with the gamer on the controller that pressed Buy,
        /// which may differ from mandoJugador.
        /// </summary>
        void buyMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {           
            DatoGeneralesStaticos.signedJugador = Gamer.SignedInGamers[e.PlayerIndex];
            // Nothing happens while the Guide is already on screen.
            if(!Guide.IsVisible){
                if (DatoGeneralesStaticos.signedJugador != null)
                {
                    if (DatoGeneralesStaticos.signedJugador.IsSignedInToLive)
                    {
                        // realizarCompra is raised before the marketplace opens, so other code can
                        // react after the purchase flow.
                        DatoGeneralesStaticos.realizarCompra = true;
                        Guide.ShowMarketplace(e.PlayerIndex);
                    }
                    else
                    {
                        // Shown both to a profile that is not signed in to Live and when no
                        // profile is signed in at all; FinMensage closes the asynchronous call.
                        Guide.BeginShowMessageBox(e.PlayerIndex, "Error", "You must sign in with live enabled account", new string[] { "OK" }, 0, MessageBoxIcon.Warning, FinMensage, null);
                    }
                }
                else
                {
                    Guide.BeginShowMessageBox(e.PlayerIndex, "Error", "You must sign in with live enabled account", new string[] { "OK" }, 0, MessageBoxIcon.Warning, FinMensage, null);
                }
            }    
        }

        /// <summary>
        /// The player check runs only while this screen is active, the flag is set and the save
        /// device is ready. Volumes are applied after it, so a loaded volumenSonido takes effect.
        /// For example, volumenSonido 5 gives an effects volume of 0.1 × 5 = 0.5, while music stays
        /// at 0.4.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (IsActive)
            {
                if (testDelJugador && StarterGame.saveDevice.IsReady)
                {
                    compruebaElJugador();
                    if (DatoGeneralesStaticos.seHaCargadoDatos && ZSurvivalsGame.engine != null)
                    {
                        fxVolumen = ZSurvivalsGame.engine.GetCategory("Default");
                        musicVolumen = ZSurvivalsGame.engine.GetCategory("Music");
                        musicVolumen.SetVolume(0.4f);
                        fxVolumen.SetVolume(0.1f * DatoGeneralesStaticos.volumenSonido);
                    }
                }

                // The title flag is raised once the screen is more than halfway through its
                // transition, when TransitionAlpha passes 0.5.
                if (!PressStart.pintaTitulo && TransitionAlpha > 0.5f)
                {
                    PressStart.pintaTitulo = true;
                }
            }
            // Runs even when the screen is inactive, so base menu input handling is never skipped
            // here.
            base.HandleInput(input); 
        }

        /// <summary>
        /// Completes the message box started in buyMenuEntrySelected; the chosen button is ignored.
        /// </summary>
        private void FinMensage(IAsyncResult result)
        {
            Guide.EndShowMessageBox(result);
        }

        /// <summary>
        /// Order matters here. The cue is stopped before the sound bank that owns it is disposed,
        /// and the exit waits for the sync manager where it is running.
        /// </summary>
        void exitMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (!Guide.IsTrialMode)
            {
                // Trial mode never writes the save file.
                StarterGame.saveDevice.Save(DatoGeneralesStaticos.archivoDatos, DatoGeneralesStaticos.archivoDatos, StarterGame.salvaDatosJuego);
            }

            // The title music is stopped while its sound bank still exists.
            if (PressStart.musicStart.IsPlaying)
            {
                PressStart.musicStart.Stop(AudioStopOptions.Immediate);
            }
            PressStart.musicStart = null;

            // Engine, sound bank and wave bank are disposed and nulled. After this, the
            // constructor's soundBank check and HandleInput's engine check skip any audio work.
            ZSurvivalsGame.engine.Dispose();
            ZSurvivalsGame.engine = null;

            ZSurvivalsGame.soundBank.Dispose();
            ZSurvivalsGame.soundBank = null;
            ZSurvivalsGame.waveBank.Dispose();
            ZSurvivalsGame.waveBank = null;

            // If sync is running, Exit is passed as the callback to stop, so the game closes only
            // after stopping finishes. In every other case it exits at once.
            if (DatoGeneralesStaticos.mSyncManager != null)
            {
                if (!DatoGeneralesStaticos.mSyncManager.isStopping())
                {
                    if ((DatoGeneralesStaticos.mSyncManager.Enabled))
                    {
                        DatoGeneralesStaticos.mSyncManager.stop(() => { ScreenManager.Game.Exit(); },true);
                    }
                    else
                    {
                        ScreenManager.Game.Exit();
                    }
                }
                else
                {
                    ScreenManager.Game.Exit();
                }
            }
            else
            {
                ScreenManager.Game.Exit();
            }
        }

                
        #endregion

        /// <summary>
        /// Backing out arms the player check again, so the next active HandleInput re-reads the
        /// signed-in profile, and it forces the title to be drawn.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            testDelJugador = true;
            PressStart.pintaTitulo = true;
            base.OnCancel(playerIndex);
        }

        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {

        }

        /// <summary>
        /// Starts true, so the first eligible HandleInput runs the check. compruebaElJugador clears
        /// it and OnCancel sets it again. Being static, it is shared by every MainMenuScreen.
        /// </summary>
        public static bool testDelJugador = true;
        
    }
}
