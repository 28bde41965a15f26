/*
 * A game screen that shows three promotional pages one at a time. The left and right menu inputs
 * flip between pages, and cancel closes the screen. LoadContent loads the three page textures and
 * a back-button icon through the screen's own ContentManager, and UnloadContent disposes them and
 * unloads that manager. Draw renders the page chosen by numeroPantalla, which HandleInput keeps
 * between 0 and 2. Every sprite is tinted with TransitionAlpha, so the half-second transitions set
 * in the constructor fade the whole screen.
 */
namespace _meldaLor
{
    using System;
    using System.Linq;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Storage;

    using DigitalRune.Physics;
    using DigitalRune.Physics.Specialized;
    using DigitalRune.Particles;
    using DigitalRune.Mathematics;

    using SynapseGaming.LightingSystem.Core;
    using SynapseGaming.LightingSystem.Effects;
    using SynapseGaming.LightingSystem.Rendering;

    using DigitalRune.Mathematics.Algebra;
    using NetworkStateManagement;

    class PropagandaMenuScreen : GameScreen
    {

        #region Fields
        /// <summary>
        /// Index of the page on show: 0, 1 or 2, selecting pantalla1 to pantalla3.
        /// </summary>
        int numeroPantalla = 0;
        Texture2D pantalla1;
        Texture2D pantalla2;
        Texture2D pantalla3;
        Texture2D botonB;

		/// <summary>
		/// A private content manager means UnloadContent releases only this screen's assets.
		/// </summary>
		ContentManager content;
        #endregion


        public PropagandaMenuScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

        }

        public override void LoadContent()
		{
			// The manager is created only once, so a repeated LoadContent reuses it.
			if(content == null)
				content = new ContentManager(ScreenManager.Game.Services, "Content");

            pantalla1 = content.Load<Texture2D>("menus/publi1");
            pantalla2 = content.Load<Texture2D>("menus/publi2");
            pantalla3 = content.Load<Texture2D>("menus/publi3");
            botonB = content.Load<Texture2D>("botonB");
      

        }

        /// <summary>
        /// Responds to user input, changing the displayed page or
        /// closing the screen.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // For input tests we pass in our ControllingPlayer, which may
            // either be null (to accept input from any player) or a specific index.
            PlayerIndex playerIndex;

            // Close the screen on cancel (includes keyboard, gamepad, and touch input).
            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // Cancel is tested against ControllingPlayer, while page flipping reads the
                // controller stored in DatoGeneralesStaticos.mandoJugador.
                ScreenManager.RemoveScreen(this);
            }

			if(input.IsMenuLeft(DatoGeneralesStaticos.mandoJugador)) {
				numeroPantalla--;
				// The page index is clamped, not wrapped: pressing left on the first page stays on
				// page 0.
				if(numeroPantalla < 0)
					numeroPantalla = 0;
			}

			if(input.IsMenuRight(DatoGeneralesStaticos.mandoJugador)) {
				numeroPantalla++;
				// Clamped at the last page, so pressing right on page 2 stays on page 2.
				if(numeroPantalla > 2)
					numeroPantalla = 2;
			}

            base.HandleInput(input);
        }

        public override void UnloadContent()
        {
            // Each texture is disposed and its field cleared before the content manager is
            // unloaded.
            this.pantalla1.Dispose();
            pantalla1= null;

            this.pantalla2.Dispose();
            pantalla2= null;

            this.pantalla3.Dispose();
            pantalla3= null;

            this.botonB.Dispose();
            botonB = null;
            content.Unload();
        }



    


        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.SpriteBatch.Begin();

            // Pages draw unscaled at (300, 240). Using TransitionAlpha for all four colour
            // channels fades each sprite to black and transparent together.
            if(numeroPantalla == 0)
                ScreenManager.SpriteBatch.Draw(this.pantalla1, new Vector2(300, 240), null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha), 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
            if(numeroPantalla == 1)
                ScreenManager.SpriteBatch.Draw(this.pantalla2, new Vector2(300, 240), null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha), 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
            if(numeroPantalla == 2)
                ScreenManager.SpriteBatch.Draw(this.pantalla3, new Vector2(300, 240), null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha), 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

            // The back hint is a 32×32 icon at (1000, 640). Its label starts at x = 1034, which is
            // the icon's right edge (1000 + 32) plus 2 pixels.
            ScreenManager.SpriteBatch.Draw(this.botonB, new Rectangle(1000, 640, 32, 32), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha));
            ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "Back", new Vector2(1034, 640), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha));
            ScreenManager.SpriteBatch.End();
        }
    }
}
