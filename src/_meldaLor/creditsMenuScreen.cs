/*
 * Credits screen. It fades the credits image and a "Back" prompt in and out over half a second,
 * and removes itself when the controlling player cancels. Its ContentManager is created lazily in
 * LoadContent and released in UnloadContent, so UnloadContent assumes LoadContent has already run.
 */
using NetworkStateManagement;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace _meldaLor
{
    class creditsMenuScreen : GameScreen
    {
        Texture2D credits;
        Texture2D botonB;
        ContentManager content;

        public creditsMenuScreen()
        {
            TransitionOnTime = System.TimeSpan.FromSeconds(0.5);
            TransitionOffTime = System.TimeSpan.FromSeconds(0.5);
        }
      public override void LoadContent()
        {
            // A new manager is only created when none exists, so a screen that reloads its content
            // reuses the same manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            credits = content.Load<Texture2D>("Menus/Creditos");
            botonB = content.Load<Texture2D>("botonB");
        }

        /// <summary>
        /// Unloads the content for this screen.
        /// </summary>
        public override void UnloadContent()
        {
            credits = null;
            botonB = null;
            // Unloading the manager frees every asset it loaded. The fields are cleared first so
            // nothing draws a disposed texture.
            content.Unload();
        }
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // Only cancel input from ControllingPlayer closes the screen, and playerIndex is not
            // used afterward.
            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                ScreenManager.RemoveScreen(this);
            }

            base.HandleInput(input);
        }
        public override void Draw(GameTime gameTime)
        {
            
            ScreenManager.SpriteBatch.Begin();
            // All four color channels use TransitionAlpha, so the image fades uniformly with the
            // screen transition.
            ScreenManager.SpriteBatch.Draw(credits, new Vector2(300, 240), null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha), 0f, Vector2.Zero, 1, SpriteEffects.None, 1f);
            ScreenManager.SpriteBatch.Draw(botonB, new Rectangle(1000, 640,32,32), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha));
            ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "Back", new Vector2(1034, 640), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha));
            ScreenManager.SpriteBatch.End();
        }
    }
}
