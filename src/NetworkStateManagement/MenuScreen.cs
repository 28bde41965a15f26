/*
 * Keeps a list of MenuEntry items and the index of the selected one. HandleInput moves the index
 * with wraparound, routes select to the entry's own OnSelectEntry, and routes cancel to
 * ExitScreen; both hooks are virtual. Update lets each entry animate, flagging only the selected
 * one while the screen is active, and copies that entry's text into menuActivo. Draw first
 * recomputes entry positions from TransitionPosition, then draws the entries and the centred title
 * inside one SpriteBatch Begin/End pair.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace NetworkStateManagement
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        #region Fields

        List<MenuEntry> menuEntries = new List<MenuEntry>();
        /// <summary>
        /// HandleInput and Update index menuEntries with this value directly, so at least one entry
        /// must be added before either of them runs.
        /// </summary>
        int selectedEntry = 0;
        string menuTitle;
        bool centrado = true;

        /// <summary>
        /// Text of the selected entry.
        /// </summary>
        protected string menuActivo = "";

        #endregion

        #region Properties

        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        /// <summary>
        /// true centres the entries on the screen; false aligns them to the left.
        /// </summary>
        public bool SetCentrado
        {
            get { return centrado; }
            set { centrado = value; }
        }

        #endregion

        #region Initialization

        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Up and down move the selection, select accepts it and cancel backs out.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input.IsMenuUp(ControllingPlayer))
            {
                // Wraps around: moving up from the first entry (0) selects the last one, Count -
                // 1.
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            PlayerIndex playerIndex;

            // Select is checked first, so when select and cancel both arrive in the same frame
            // only select is handled.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(selectedEntry, playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }

            menuActivo = menuEntries[selectedEntry].Text;
        }

        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            menuEntries[entryIndex].OnSelectEntry(playerIndex);
        }

        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Lays the entries out one below the other; they slide in and out during transitions.
        /// </summary>
        protected virtual void UpdateMenuEntryLocations()
        {
            // Squaring eases the motion. A position of 0.5 gives 0.25, which puts an entry 64 px
            // left during TransitionOn or 128 px right otherwise. When fully active the position
            // is 0 and there is no offset.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            Vector2 position = new Vector2(0f, 300f);

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                // Each entry is centred on its own width, while left-aligned entries all start at
                // x 315.
                if (centrado)
                    position.X = ScreenManager.GraphicsDevice.Viewport.Width / 2 - menuEntry.GetWidth(this) / 2;
                else
                    position.X = 315;

                if (ScreenState == ScreenState.TransitionOn)
                    position.X -= transitionOffset * 256;
                else
                    position.X += transitionOffset * 512;

                menuEntry.Position = position;

                // Entries stack downward from y 300, each one advanced by its own height.
                position.Y += menuEntry.GetHeight(this);
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            for (int i = 0; i < menuEntries.Count; i++)
            {
                // Because selection depends on IsActive, no entry shows as selected while another
                // screen has focus or while this one is leaving.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);
            }

            menuActivo = menuEntries[selectedEntry].Text;
        }

        public override void Draw(GameTime gameTime)
        {
            // Positions are recomputed every frame so that entries follow the current transition.
            UpdateMenuEntryLocations();

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            spriteBatch.Begin();

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, isSelected, gameTime);
            }

            // The title slides up during transitions.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            Vector2 titlePosition = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2, 80);
            // Using half the measured size as the origin centres the title on its position.
            Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;
            Color titleColor = new Color(192, 192, 192) * TransitionAlpha;

            // At position 1 the title sits 100 px higher, at y -20.
            titlePosition.Y -= transitionOffset * 100;

            spriteBatch.DrawString(font, menuTitle, titlePosition, titleColor, 0,
                                   titleOrigin, 1, SpriteEffects.None, 0);

            spriteBatch.End();
        }

        #endregion
    }
}
