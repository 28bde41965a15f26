/*
 * Shows a message as a popup over other screens, and can append usage text from Resources. It
 * reports which player confirmed or cancelled through the Accepted and Cancelled events, then
 * removes itself. LoadContent loads a gradient texture. Each frame, HandleInput checks for menu
 * select and then for cancel. Draw dims whatever is behind the popup and centres the text on a
 * gradient panel that fades with the transition.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using _meldaLor;
#endregion

namespace NetworkStateManagement
{
    /// <summary>
    /// A popup message box screen, used to display "are you sure?"
    /// confirmation messages.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        #region Fields

        string message;
        Texture2D gradientTexture;

        #endregion

        #region Events

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        #endregion

        #region Initialization

        /// <summary>
        /// The single-argument form always appends the usage text.
        /// </summary>
        public MessageBoxScreen(string message)
            : this(message, true)
        { }
        public MessageBoxScreen(string message, bool includeUsageText)
        {
            if (includeUsageText)
                this.message = message + Resources.MessageBoxUsage;
            else
                this.message = message;

            // As a popup, the screens beneath it stay visible, so the dimmed background drawn in
            // Draw still shows them.
            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }


        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            gradientTexture = content.Load<Texture2D>("gradient");
        }


        #endregion

        #region Handle Input

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // Select is tested before cancel, so only Accepted fires if both are reported in the
            // same frame. ControllingPlayer limits which pad counts, and playerIndex reports the
            // one that pressed.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                // The screen exits whether or not anything is subscribed to the event.
                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
        }

        #endregion

        #region Draw


        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            // The fade is two thirds of the transition alpha, so an alpha of 0.9 gives 0.6
            // darkness and the background stays partly visible.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 textSize = font.MeasureString(message);
            Vector2 textPosition = (viewportSize - textSize) / 2;

            // The panel reaches 32 pixels past the text on the left and right and 16 above and
            // below, so a 200x40 text block gets a 264x72 rectangle.
            Rectangle backgroundRectangle = new Rectangle((int)textPosition.X - 32,
                                                          (int)textPosition.Y - 16,
                                                          (int)textSize.X + 64,
                                                          (int)textSize.Y + 32);

            // Scaling white by TransitionAlpha makes the panel and the text fade in and out
            // together.
            Color color = Color.White * TransitionAlpha;

            spriteBatch.Begin();

            spriteBatch.Draw(gradientTexture, backgroundRectangle, color);
            spriteBatch.DrawString(font, message, textPosition, color);
            spriteBatch.End();
        }


        #endregion
    }
}
