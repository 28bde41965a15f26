/*
 * A popup pause menu shown over the game. Opening it sets gameInPaused and stops the controller's
 * vibration. Resume and cancel both go through OnCancel, which clears gameInPaused and inMenuPause
 * before the screen closes. Options sets inMenuPause before opening. Quit asks for confirmation,
 * then clears both flags and loads the title and main menu screens.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using NetworkStateManagement;

namespace _meldaLor
{
    /// <summary>
    /// Pause menu opened with Start during play: Resume, Options and Quit (confirmed).
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        public PauseMenuScreen()
            : base("")
        {
            // As a popup, the game stays visible underneath, and Draw darkens it.
            IsPopup = true;
            DatoGeneralesStaticos.gameInPaused = true;

            MenuEntry resumeMenuEntry = new MenuEntry("Resume");
            MenuEntry optionsMenuEntry = new MenuEntry("Options");
            MenuEntry quitMenuEntry = new MenuEntry("Quit");

            resumeMenuEntry.Selected += resumeMenuEntrySelected;
            optionsMenuEntry.Selected += optionsMenuEntrySelected;
            quitMenuEntry.Selected += quitMenuEntrySelected;

            MenuEntries.Add(resumeMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(quitMenuEntry);

            // Both motors are set to zero so that rumble started during play does not keep going
            // while paused.
            GamePad.SetVibration(DatoGeneralesStaticos.mandoJugador, 0f, 0f);
        }

        void resumeMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Resume goes through OnCancel so the pause flags are cleared exactly as they are by
            // the cancel button.
            OnCancel(e.PlayerIndex);
        }

        void optionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Options opened from here neither saves nor unloads when it closes.
            DatoGeneralesStaticos.inMenuPause = true;
            ScreenManager.AddScreen(new OptionsMenuScreen(), e.PlayerIndex);
        }

        void quitMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("Quit this game?");
            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;
            ScreenManager.AddScreen(confirmQuitMessageBox, e.PlayerIndex);
        }

        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Quitting does not pass through OnCancel, so both flags are cleared here before the
            // menus load.
            DatoGeneralesStaticos.gameInPaused = false;
            DatoGeneralesStaticos.inMenuPause = false;
            LoadingScreen.Load(ScreenManager, false, null, new PressStart(), new MainMenuScreen());
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            DatoGeneralesStaticos.gameInPaused = false;
            DatoGeneralesStaticos.inMenuPause = false;
            base.OnCancel(playerIndex);
        }

        public override void Draw(GameTime gameTime)
        {
            // The backdrop darkens to at most two thirds as the screen transitions in.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            base.Draw(gameTime);
        }
    }
}
