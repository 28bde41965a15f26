/*
 * Shows a fixed table of controls in three columns (pad control, action and keyboard key), scaled
 * down when needed to fit, along with a B-button hint. Cancel closes the screen with a half-second
 * fade.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NetworkStateManagement;

namespace _meldaLor
{
    /// <summary>
    /// Pagina de controles: cada boton del mando, lo que hace y su tecla (las de Input e InputState).
    /// Back cierra.
    /// </summary>
    class ControlsMenuScreen : GameScreen
    {
        /// <summary>
        /// Each row holds pad control, action and key; only the row count drives the layout in
        /// Draw.
        /// </summary>
        static readonly string[,] controles =
        {
            { "Right trigger", "Fire", "Space" },
            { "Right bumper", "Grenade (hold, release)", "G" },
            { "Left bumper", "Special bomb", "C" },
            { "Y", "Switch weapon", "Q" },
            { "A", "Gas mask / Buy", "E" },
            { "B", "Leave shop", "Escape" },
            { "Left stick", "Move / Shop", "W A S D (move only)" },
            { "Left stick click", "Sprint", "Left Shift" },
            { "Right stick", "Look", "Arrow keys" },
            { "D-Pad", "Climb up, down / Shop", "R F Z X" },
            { "X", "Shop", "Tab" },
            { "Back", "Special shop", "Backspace" },
            { "Start", "Pause", "P" },
            { "A, Start (menus)", "Select", "Enter" },
            { "B, Back (menus)", "Back", "Escape" },
            { "D-Pad (menus)", "Move", "Arrow keys" },
        };

        Texture2D botonB;
        ContentManager content;

        public ControlsMenuScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            // The ContentManager is created once and reused if LoadContent runs again.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            botonB = content.Load<Texture2D>("botonB");
        }

        public override void UnloadContent()
        {
            botonB = null;
            // Unload releases the texture that was loaded through this manager.
            content.Unload();
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                ExitScreen();
            }

            base.HandleInput(input);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // Every channel, not only alpha, is scaled, so the drawing fades toward transparent.
            Color color = new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha);
            // Example: with 16 rows and a line spacing of 30, the rows would need 480 px, so
            // escala becomes 380 / 480 ≈ 0.79; fonts small enough to fit keep a scale of 1.
            int numero = controles.GetLength(0);
            // Todas las filas entre y 250 y 630.
            float escala = Math.Min(1f, 380f / (numero * ScreenManager.Font.LineSpacing));

            spriteBatch.Begin();
            for (int i = 0; i < numero; i++)
            {
                // Row spacing shrinks by the same scale as the text.
                Vector2 posicion = new Vector2(150, 250 + i * ScreenManager.Font.LineSpacing * escala);
                // The columns start at x 150, 530 and 950 and are drawn with FontRojo, Font and
                // FontVerde.
                spriteBatch.DrawString(ScreenManager.FontRojo, controles[i, 0], posicion, color, 0, Vector2.Zero, escala, SpriteEffects.None, 0);
                spriteBatch.DrawString(ScreenManager.Font, controles[i, 1], posicion + new Vector2(380, 0), color, 0, Vector2.Zero, escala, SpriteEffects.None, 0);
                spriteBatch.DrawString(ScreenManager.FontVerde, controles[i, 2], posicion + new Vector2(800, 0), color, 0, Vector2.Zero, escala, SpriteEffects.None, 0);
            }
            // The back hint sits at the lower right and is not scaled.
            spriteBatch.Draw(botonB, new Rectangle(1000, 640, 32, 32), color);
            spriteBatch.DrawString(ScreenManager.Font, "Back", new Vector2(1034, 640), color);
            spriteBatch.End();
        }
    }
}
