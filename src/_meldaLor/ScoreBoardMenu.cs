/*
 * Shows a local and a shared score table side by side, each up to ten rows, and closes on the
 * cancel input. On every Draw the shared column is rebuilt by copying page 0 of
 * DatoGeneralesStaticos.mScores into the reused pagina array, while the local column reads
 * DatoGeneralesStaticos.ScoreLocal directly; both columns go through pintaFila, which picks the
 * font and right-aligns the points.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NetworkStateManagement;
using SpynDoctor;

namespace _meldaLor
{
    /// <summary>
    /// Tablas de puntuaciones: la local (ScoreLocal, las 10 mejores) y la compartida (mScores, lista 0).
    /// La fila del jugador actual sale en verde. Back cierra.
    /// </summary>
    class ScoreBoardMenu : GameScreen
    {
        const int filas = 10;
        Texture2D botonB;
        ContentManager content;
        /// <summary>
        /// Reused by every Draw, so no array is allocated per frame; a null entry means an empty
        /// row and is skipped.
        /// </summary>
        TopScoreEntry[] pagina = new TopScoreEntry[filas];

        public ScoreBoardMenu()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            // The screen has its own ContentManager, so UnloadContent releases botonB without
            // touching the game's shared content.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            botonB = content.Load<Texture2D>("botonB");
        }

        public override void UnloadContent()
        {
            botonB = null;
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
            // All four channels use TransitionAlpha, so the whole table fades in and out with the
            // screen transition.
            Color color = new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha);
            // Cabecera y 10 filas entre y 250 y 620.
            float escala = Math.Min(1f, 370f / ((filas + 1) * ScreenManager.Font.LineSpacing));
            // With a LineSpacing of 40, escala = 370 / 440 ≈ 0.84 and each row is about 33.6 high;
            // with a LineSpacing of 30 the ratio passes 1 and the text stays at full size.
            float alto = ScreenManager.Font.LineSpacing * escala;

            // La lista compartida se lee aqui porque la carga del archivo puede cambiarla mientras se ve.
            if (DatoGeneralesStaticos.mScores != null)
                DatoGeneralesStaticos.mScores.fillPageFromFullList(0, 0, pagina);
            else
                Array.Clear(pagina, 0, filas);

            spriteBatch.Begin();
            spriteBatch.DrawString(ScreenManager.FontRojo, "Local", new Vector2(150, 250), color, 0, Vector2.Zero, escala, SpriteEffects.None, 0);
            spriteBatch.DrawString(ScreenManager.FontRojo, "Online", new Vector2(690, 250), color, 0, Vector2.Zero, escala, SpriteEffects.None, 0);

            for (int i = 0; i < filas; i++)
            {
                // Row i sits one row below the header at y 250, so the first row starts at 250 +
                // alto.
                float y = 250 + (i + 1) * alto;
                // Local rows are drawn only while i is inside ScoreLocal, so a shorter local list
                // leaves the remaining rows blank.
                if (i < DatoGeneralesStaticos.ScoreLocal.Count)
                    pintaFila(spriteBatch, 150, y, i, DatoGeneralesStaticos.ScoreLocal[i].nombre, DatoGeneralesStaticos.ScoreLocal[i].puntuacion, escala, color);
                if (pagina[i] != null)
                    pintaFila(spriteBatch, 690, y, i, pagina[i].Gamertag, pagina[i].Score, escala, color);
            }

            spriteBatch.Draw(botonB, new Rectangle(1000, 640, 32, 32), color);
            spriteBatch.DrawString(ScreenManager.Font, "Back", new Vector2(1034, 640), color);
            spriteBatch.End();
        }

        void pintaFila(SpriteBatch spriteBatch, float x, float y, int posicion, string nombre, int puntos, float escala, Color color)
        {
            // The green font marks rows whose name equals NombreGamertagJugador exactly; the
            // string comparison is case-sensitive.
            SpriteFont font = nombre == DatoGeneralesStaticos.NombreGamertagJugador ? ScreenManager.FontVerde : ScreenManager.Font;
            string texto = puntos.ToString();

            spriteBatch.DrawString(font, (posicion + 1) + ". " + nombre, new Vector2(x, y), color, 0, Vector2.Zero, escala, SpriteEffects.None, 0);
            // The points are right-aligned to x + 440 by subtracting their scaled width; at escala
            // 0.84 a number 50 pixels wide starts at x + 398.
            spriteBatch.DrawString(font, texto, new Vector2(x + 440 - font.MeasureString(texto).X * escala, y), color, 0, Vector2.Zero, escala, SpriteEffects.None, 0);
        }
    }
}
