/*
 * Shows an options menu for music and sound volume, controller sensitivity, Y-axis inversion,
 * high-score sharing, plus a link to the controls screen. The constructor copies the current
 * settings from DatoGeneralesStaticos into local fields. While an entry is active, HandleInput
 * changes its value with menu left/right and writes each change straight back to
 * DatoGeneralesStaticos; the two volumes are also applied to their audio categories at once. Draw
 * renders each value beside its entry, either as a bar texture for the 0–10 levels or as ON/OFF
 * text. Outside the pause menu, unloading saves the settings, and cancelling with sharing off
 * stops the sync manager.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using _meldaLor;

namespace NetworkStateManagement
{
    /// <summary>
    /// The options screen is brought up over the top of the main menu
    /// screen, and gives the user a chance to configure the game
    /// in various hopefully useful ways.
    /// </summary>
    class OptionsMenuScreen : MenuScreen
    {
        ContentManager content;

        /// <summary>
        /// Local copies of the settings. Every change is mirrored into DatoGeneralesStaticos on the
        /// same step, so the static values match what Draw shows.
        /// </summary>
        bool invertAxisValue = false;
        Texture2D botonB = null;
        /// <summary>
        /// One bar texture per level, 0 through 10. Draw indexes this array directly with a level,
        /// so every level must stay within 0..10.
        /// </summary>
        Texture2D[] barra = new Texture2D[11];

        MenuEntry musicEntry;
        MenuEntry soundEntry;
        MenuEntry sensitivityEntry;
        MenuEntry invertYAxisEntry;
        MenuEntry HighScoreP2PEntry;
        MenuEntry ControlsEntry;


        /// <summary>
        /// Holds the most recent click cue; it is replaced on each step of a volume change.
        /// </summary>
        Cue move = null;
        /// <summary>
        /// Audio categories scaled by the sound and music levels. They are assigned only if the
        /// audio engine existed when this screen was constructed.
        /// </summary>
        AudioCategory fxVolumen, musicVolumen;

        bool highScoreValue = true;
        /// <summary>
        /// Defaults of 5, overwritten by the stored settings in the constructor.
        /// </summary>
        int musicValor = 5;
        int soundValor = 5;
        int sensitivityValor = 5;
        
        #region Initialization
        /// <summary>
        /// Constructor.
        /// </summary>
        public OptionsMenuScreen()
            : base("")
        {
            // Create our menu entries.
            SetCentrado = false;
            
            // HandleInput compares menuActivo against these same strings ("Music", "Sound",
            // "Sensitivity", "Invert Y Axis", "High Score P2P"), so renaming an entry here means
            // changing the matching string there too.
            musicEntry = new MenuEntry("Music");
            soundEntry = new MenuEntry("Sound");
            sensitivityEntry = new MenuEntry("Sensitivity");
            invertYAxisEntry = new MenuEntry("Invert Y Axis");
            HighScoreP2PEntry = new MenuEntry("High Score P2P");
            ControlsEntry = new MenuEntry("Controls");

            
            // Hook up menu event handlers.
            musicEntry.Selected+=new EventHandler<PlayerIndexEventArgs>(musicEntrySelected);
            soundEntry.Selected += new EventHandler<PlayerIndexEventArgs>(soundEntrySelected);
            sensitivityEntry.Selected += new EventHandler<PlayerIndexEventArgs>(sensitivityEntrySelected);
            invertYAxisEntry.Selected += new EventHandler<PlayerIndexEventArgs>(invertYAxisEntrySelected);
            HighScoreP2PEntry.Selected += new EventHandler<PlayerIndexEventArgs>(HighScoreP2PEntrySelected);
            ControlsEntry.Selected += new EventHandler<PlayerIndexEventArgs>(ControlsEntrySelected);

            // Add entries to the menu.
            MenuEntries.Add(musicEntry);
            MenuEntries.Add(soundEntry);
            MenuEntries.Add(sensitivityEntry);
            MenuEntries.Add(invertYAxisEntry);
            MenuEntries.Add(HighScoreP2PEntry);
            MenuEntries.Add(ControlsEntry);

            // Start from the stored settings so the menu opens on the current values instead of
            // the defaults.
            musicValor = DatoGeneralesStaticos.volumenMusica;
            soundValor = DatoGeneralesStaticos.volumenSonido;
            sensitivityValor = DatoGeneralesStaticos.sensivilidadMando;
            invertAxisValue = DatoGeneralesStaticos.movimientoInvertido;
            highScoreValue = DatoGeneralesStaticos.compartirPuntuaciones;


            // "Default" is scaled by the sound level and "Music" by the music level in
            // HandleInput.
            if (ZSurvivalsGame.engine!=null)
            {
                fxVolumen = ZSurvivalsGame.engine.GetCategory("Default");
                musicVolumen = ZSurvivalsGame.engine.GetCategory("Music");
            }
        }


        /// <summary>
        /// Load graphics content for the menu.
        /// </summary>
        public override void LoadContent()
        {
            if (content == null)
            {
                // Created only once and then kept, so a later LoadContent reuses the same manager.
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
            // Loads Menus/barra0 through Menus/barra10, one texture for each level in the 0–10
            // range.
            for (int i = 0; i <= 10; i++)
            {
                barra[i] = content.Load<Texture2D>("Menus/barra" + i);
            }

            botonB = content.Load<Texture2D>("botonB");
            base.LoadContent();
        }


        /// <summary>
        /// Unload graphics content used by the menu.
        /// </summary>
        public override void UnloadContent()
        {
            // From the pause menu nothing is saved; only actualizaSensivilidadMando is raised.
            // This screen's own content is unloaded either way.
            if (!DatoGeneralesStaticos.inMenuPause)
            {
                // In trial mode nothing is written to storage, but the changed values stay in the
                // static fields.
                if (!Guide.IsTrialMode)
                {
                    StarterGame.saveDevice.Save(DatoGeneralesStaticos.archivoDatos, DatoGeneralesStaticos.archivoDatos, StarterGame.salvaDatosJuego);
                }


                barra = null;
                botonB = null;
                
                base.UnloadContent();
                
            }
            else //pausa
            {
                DatoGeneralesStaticos.actualizaSensivilidadMando = true;
            }
            content.Unload();
        }

        #endregion

        #region Handle Input
        /// <summary>
        /// Selecting this entry does nothing; the music level changes only through left/right in
        /// HandleInput. The same holds for the sound and sensitivity handlers below.
        /// </summary>
        void musicEntrySelected(object sender, PlayerIndexEventArgs e)
        {
        }

        void soundEntrySelected(object sender, PlayerIndexEventArgs e)
        {

        }

        void sensitivityEntrySelected(object sender, PlayerIndexEventArgs e)
        {
        }

        // The event handler for the invert Y axis entry.
        void invertYAxisEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Same toggle as left/right in HandleInput, so selecting the entry or pressing either
            // direction flips the setting.
            invertAxisValue = !invertAxisValue;
            DatoGeneralesStaticos.movimientoInvertido = invertAxisValue;
        }

        // The event handler for the high score sharing entry.
        void HighScoreP2PEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            
            // Mirrors the invert toggle: the local flag and the static value are kept equal.
            highScoreValue = !highScoreValue;
            DatoGeneralesStaticos.compartirPuntuaciones = highScoreValue;
            
        }

        void ControlsEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Pushes the controls screen on top, controlled by the player who selected the entry.
            ScreenManager.AddScreen(new ControlsMenuScreen(), e.PlayerIndex);
        }
        #endregion

        #region Updated
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Reads the static value, which both the entry handler and HandleInput keep equal to
            // highScoreValue.
            if (!DatoGeneralesStaticos.compartirPuntuaciones)
            {
                //se cierra conexion de compartir puntuaciones

                if (!DatoGeneralesStaticos.mSyncManager.isStopping() && DatoGeneralesStaticos.mSyncManager.Enabled)
                {
                    // Stops only when the manager is enabled and not already stopping, so repeated
                    // cancels don't call stop again.
                    DatoGeneralesStaticos.mSyncManager.stop(null, false);
                }
            }
           
            base.OnCancel(playerIndex);
        }
        #endregion

        /// <summary>
        /// Responds to user input, changing the selected string.
        /// </summary>
        public override void HandleInput(InputState input)
        {

            // Each block runs only while its entry is the active one; since menuActivo holds a
            // single string, at most one block matches per frame.
            if (menuActivo == "Music")
            {
                if (input.IsMenuLeft(ControllingPlayer))
                {
                    // Decrement then clamp: at 0, pressing left leaves the level at 0.
                    musicValor--;
                    if (musicValor < 0)
                        musicValor = 0;
                    DatoGeneralesStaticos.volumenMusica = musicValor;
                    if (ZSurvivalsGame.soundBank!=null)
                    {
                        // Music uses 0.04 per step, so level 5 gives 0.2 and level 10 gives 0.4.
                        musicVolumen.SetVolume(0.04f * DatoGeneralesStaticos.volumenMusica);
                        // The click cue plays on every press, even when the level was already at
                        // its limit and did not change.
                        move = ZSurvivalsGame.soundBank.GetCue("selectorCasillasCompra");
                        move.Play();
                    }
                }

                if (input.IsMenuRight(ControllingPlayer))
                {
                    musicValor++;
                    // Clamp at 10, the highest index in barra; going past it would make Draw index
                    // out of range.
                    if (musicValor > 10)
                        musicValor = 10;
                    DatoGeneralesStaticos.volumenMusica = musicValor;
                    if (ZSurvivalsGame.soundBank != null)
                    {
                        musicVolumen.SetVolume(0.04f * DatoGeneralesStaticos.volumenMusica);
                        move = ZSurvivalsGame.soundBank.GetCue("selectorCasillasCompra");
                        move.Play();
                    }
                
                }
            }
            if (menuActivo == "Sound")
            {
                if (input.IsMenuLeft(ControllingPlayer))
                {
                    soundValor--;
                    if (soundValor < 0)
                        soundValor = 0;
                    DatoGeneralesStaticos.volumenSonido = soundValor;
                    if (ZSurvivalsGame.soundBank != null)
                    {
                        // Sound effects use 0.1 per step, so level 5 gives 0.5 and level 10 gives
                        // full volume, 1.0.
                        fxVolumen.SetVolume(0.1f * DatoGeneralesStaticos.volumenSonido);
                        move = ZSurvivalsGame.soundBank.GetCue("selectorCasillasCompra");
                        move.Play();
                    }
                }
                if (input.IsMenuRight(ControllingPlayer))
                {
                    soundValor++;
                    if (soundValor > 10)
                        soundValor = 10;
                    DatoGeneralesStaticos.volumenSonido = soundValor;
                    if (ZSurvivalsGame.soundBank != null)
                    {
                        fxVolumen.SetVolume(0.1f * DatoGeneralesStaticos.volumenSonido);
                        move = ZSurvivalsGame.soundBank.GetCue("selectorCasillasCompra");
                        move.Play();
                    }
                }
            }
            if (menuActivo == "Sensitivity")
            {
                if (input.IsMenuLeft(ControllingPlayer))
                {
                    sensitivityValor--;
                    // Sensitivity has a floor of 1, not 0, so barra0 is never drawn for this
                    // entry.
                    if (sensitivityValor < 1)
                        sensitivityValor = 1;
                    // Sensitivity changes play no cue and touch no audio category; only the stored
                    // value is updated.
                    DatoGeneralesStaticos.sensivilidadMando = sensitivityValor;
                }
                if (input.IsMenuRight(ControllingPlayer))
                {
                    sensitivityValor++;
                    if (sensitivityValor > 10)
                        sensitivityValor = 10;
                    DatoGeneralesStaticos.sensivilidadMando = sensitivityValor;
                }
            }
            if (menuActivo == "Invert Y Axis")
            {
                // Either direction flips the flag. Because both checks sit in a single if,
                // pressing left and right in the same frame counts as one toggle.
                if (input.IsMenuLeft(ControllingPlayer) || input.IsMenuRight(ControllingPlayer))
                {
                    invertAxisValue = !invertAxisValue;
                    DatoGeneralesStaticos.movimientoInvertido = invertAxisValue;


                }
            }
            if (menuActivo == "High Score P2P")
            {
                if (input.IsMenuLeft(ControllingPlayer) || input.IsMenuRight(ControllingPlayer))
                {
                    highScoreValue = !highScoreValue;
                    DatoGeneralesStaticos.compartirPuntuaciones = highScoreValue;


                }
            }

            base.HandleInput(input);
           
        }



        /// <summary>
        /// Draws the options screen.
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            // The base draws the entries first; the values are drawn over them in a separate
            // sprite batch.
            base.Draw(gameTime);

            ScreenManager.SpriteBatch.Begin();
            
            // The ON/OFF text sits at x=875 on the entry's row and uses the entry's colour, so it
            // highlights along with its entry.
            ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, invertAxisValue ? "ON" : "OFF",
                                                 new Vector2(875,invertYAxisEntry.Position.Y),
                                                 invertYAxisEntry.GetColor, 0,
                                                 invertYAxisEntry.Origin, 1, SpriteEffects.None, 0);

            ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, highScoreValue ? "ON" : "OFF",
                                                new Vector2(875, HighScoreP2PEntry.Position.Y),
                                                HighScoreP2PEntry.GetColor, 0,
                                                HighScoreP2PEntry.Origin, 1, SpriteEffects.None, 0);

            // Bars are drawn at x=721, 14 pixels above the entry's Y. For example, a music level
            // of 7 draws barra[7] tinted with the entry colour.
            ScreenManager.SpriteBatch.Draw(barra[musicValor],
                                           new Vector2(721, musicEntry.Position.Y-14),
                                           musicEntry.GetColor);

            ScreenManager.SpriteBatch.Draw(barra[soundValor],
                                           new Vector2(721, soundEntry.Position.Y - 14),
                                           soundEntry.GetColor);

            ScreenManager.SpriteBatch.Draw(barra[sensitivityValor],
                                            new Vector2(721, sensitivityEntry.Position.Y - 14),
                                           sensitivityEntry.GetColor);

            // The B-button icon and the "Back" label use TransitionAlpha in all four channels, so
            // they fade in and out with the screen transition.
            ScreenManager.SpriteBatch.Draw(botonB,
                                           new Rectangle(1000, 640, 32, 32),
                                           new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha,TransitionAlpha));
            ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "Back",
                                           new Vector2(1034, 640),
                                        new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha));
            ScreenManager.SpriteBatch.End();
            
        }
    }
}
