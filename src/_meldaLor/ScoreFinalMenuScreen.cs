/*
 * Shows the end-of-game score breakdown and records the result. The constructor adds score, money,
 * kills and final wave from DatoGeneralesStaticos into totalScoreJugador. Draw then reveals one
 * row per second, playing a sound as each appears, and after five seconds sets puedeSalir.
 * HandleInput waits for that flag; on a menu press, or once more than ten seconds have passed, it
 * calls introduceDatosJugador to update the shared leaderboard, weapon and local score lists,
 * saves outside trial mode, and loads the title and main menu screens. The timer tiempo advances
 * only in Draw, so drawn frames pace the whole sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using NetworkStateManagement;
using Microsoft.Xna.Framework.Audio;

namespace _meldaLor
{
    class ScoreFinalMenuScreen : GameScreen
    {
        Texture2D barra;
        ContentManager content;
        /// <summary>
        /// Set to true in Draw once the Total row is shown. Until then HandleInput ignores all
        /// input.
        /// </summary>
        public bool puedeSalir;
        /// <summary>
        /// Seconds since the screen was first drawn, summed from ElapsedGameTime in Draw. It drives
        /// the row reveal at 1 to 5 seconds and the automatic exit after 10 seconds.
        /// </summary>
        float tiempo;
        Cue sonido;
        SoundBank soundBank;
        /// <summary>
        /// One flag per revealed row, so each row's sound cue is fetched and played only once, on
        /// the first Draw after its threshold passes.
        /// </summary>
        bool sonido1 = true, sonido2 = true, sonido3 = true, sonido4 = true, sonido5 = true;

        public ScoreFinalMenuScreen(SoundBank s)
        {
            soundBank = s;
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            // Reset to zero before summing so the total reflects only the four values below. For
            // example, score 1200 + money 300 + kills 45 + wave 6 gives 1551.
            DatoGeneralesStaticos.totalScoreJugador = 0;
            tiempo = 0;
            puedeSalir = false;

            //puntuacion
            DatoGeneralesStaticos.totalScoreJugador += DatoGeneralesStaticos.scoreJugador;

            //money
            DatoGeneralesStaticos.totalScoreJugador += DatoGeneralesStaticos.dineroJugador;

            //zombies muertos
            DatoGeneralesStaticos.totalScoreJugador += DatoGeneralesStaticos.zombisMuertosTotalPartida;

            //oleadas
            DatoGeneralesStaticos.totalScoreJugador += DatoGeneralesStaticos.numeroOleadaFinal;
        }

        public override void HandleInput(InputState input)
        {
            if (puedeSalir == true)
            {
                PlayerIndex playerIndex;
                // Leaves on a menu-select press from the stored controller, or automatically once
                // tiempo passes 10 seconds with no input at all.
                if (input.IsMenuSelect(DatoGeneralesStaticos.mandoJugador, out playerIndex) || tiempo > 10)
                {              
                    // Runs before the save so the shared lists it rewrites are already updated
                    // when Save is called.
                    introduceDatosJugador();
                    // Skipped in trial mode: trial games update the in-memory tables but do not
                    // write them to storage.
                    if (!Guide.IsTrialMode)
                        StarterGame.saveDevice.Save(DatoGeneralesStaticos.archivoDatos,
                  DatoGeneralesStaticos.archivoDatos, StarterGame.salvaDatosJuego);//salvamos datos aqui

                    LoadingScreen.Load(ScreenManager, false, null, new PressStart(), new MainMenuScreen()); 
                    ZSurvivalsGame.LoadSonidoJuego();                  
                }
            }

            base.HandleInput(input);
        }

        public void introduceDatosJugador()
        {
            #region guardamos en gamercade

            SpynDoctor.TopScoreEntry gamerScoreEntry;
            // Guest players never get an online entry. Named players are added only when the score
            // table exists and both sharing flags are set.
            if (DatoGeneralesStaticos.NombreGamertagJugador != "Guest")
            {
                gamerScoreEntry = new SpynDoctor.TopScoreEntry(DatoGeneralesStaticos.NombreGamertagJugador, DatoGeneralesStaticos.totalScoreJugador);
                if (DatoGeneralesStaticos.mScores != null && DatoGeneralesStaticos.GamerTagPermitidoP2P == true && DatoGeneralesStaticos.compartirPuntuaciones == true)
                {
                    DatoGeneralesStaticos.mScores.addEntry(0, gamerScoreEntry, DatoGeneralesStaticos.mSyncManager);
                }
            }
            #endregion

            #region guardamos armasdesbloqueadas
            //guardamos los datos de las armas desbloqueadas
            DatoGeneralesStaticos.jugador1.nombreJugador = DatoGeneralesStaticos.NombreGamertagJugador;
            // The current player's record takes the first three entries of armasBloqueadas.
            DatoGeneralesStaticos.jugador1.arma1 = DatoGeneralesStaticos.armasBloqueadas[0];
            DatoGeneralesStaticos.jugador1.arma2 = DatoGeneralesStaticos.armasBloqueadas[1];
            DatoGeneralesStaticos.jugador1.arma3 = DatoGeneralesStaticos.armasBloqueadas[2];

            //guardamos en una lista auxiliar para conservar las demas
            List<ArmasDesbloqueadas> listaAuxiliar = new List<ArmasDesbloqueadas>();
            // Copies the existing records first, because the shared list is cleared next.
            listaAuxiliar.AddRange(DatoGeneralesStaticos.armasDesbloqueadasJugadores);

            //metemos al primer lugar los datos del jugador actual
            DatoGeneralesStaticos.armasDesbloqueadasJugadores.Clear();
            // The current player always goes first, and older records follow in their previous
            // order.
            DatoGeneralesStaticos.armasDesbloqueadasJugadores.Add(DatoGeneralesStaticos.jugador1);

            //metemos los demas jugadores guardados previamente sin repetir
            if (listaAuxiliar.Count > 0)
            {
                foreach (ArmasDesbloqueadas armasLoop in listaAuxiliar)
                {
                    // Records with the same name are dropped so each player appears once, and the
                    // list stops growing at 10 records.
                    if (armasLoop.nombreJugador != DatoGeneralesStaticos.jugador1.nombreJugador && DatoGeneralesStaticos.armasDesbloqueadasJugadores.Count < 10)
                        DatoGeneralesStaticos.armasDesbloqueadasJugadores.Add(armasLoop);
                }
                listaAuxiliar.Clear();
            }
            #endregion


            #region guardamos tabla de puntuaciones locales
            datoTablaLocal puntuacionLocal = new datoTablaLocal();
            puntuacionLocal.nombre = DatoGeneralesStaticos.NombreGamertagJugador;
            puntuacionLocal.puntuacion = DatoGeneralesStaticos.totalScoreJugador;

            if (DatoGeneralesStaticos.ScoreLocal.Count == 0)
            {
                DatoGeneralesStaticos.ScoreLocal.Add(puntuacionLocal);
            }
            else
            {
                // Keeps the table sorted highest first. The new score goes in front of the first
                // strictly lower one, so a tie lands after the existing equal scores. For example,
                // [900, 500, 100] with 600 becomes [900, 600, 500, 100].
                for (int i = 0; i < DatoGeneralesStaticos.ScoreLocal.Count; i++)
                {
                    if (DatoGeneralesStaticos.ScoreLocal[i].puntuacion < DatoGeneralesStaticos.totalScoreJugador)
                    {
                        DatoGeneralesStaticos.ScoreLocal.Insert(i, puntuacionLocal);
                        // Inserting into a full table of 10 pushes the lowest entry to index 10,
                        // which is then removed.
                        if (DatoGeneralesStaticos.ScoreLocal.Count > 10)
                        {
                            DatoGeneralesStaticos.ScoreLocal.RemoveAt(10);
                        }
                        // Returns from the whole method. This section is last, so nothing else is
                        // skipped.
                        return;
                    }
                }
                // Reached only when no stored score is lower. The new score is appended at the
                // bottom if there is room and discarded otherwise.
                if (DatoGeneralesStaticos.ScoreLocal.Count < 10)
                    DatoGeneralesStaticos.ScoreLocal.Add(puntuacionLocal);
            }
            #endregion

        }

        public override void LoadContent()
        {
            // Created once and reused if the screen reloads its content.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            barra = content.Load<Texture2D>("Menus/MenuA");
        }

        public override void UnloadContent()
        {
            barra = null;
            // Releases everything loaded through this screen's own ContentManager, leaving the
            // game's shared one untouched.
            content.Unload();
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.SpriteBatch.Begin();
            // Draws five background bars 56 pixels apart, one behind each row drawn below.
            for (int i = 0; i < 5; i++)
            {
                ScreenManager.SpriteBatch.Draw(barra, new Rectangle(300, 240 - this.ScreenManager.Font.LineSpacing + 10 + (i * 56), 680, 48), Color.White);
            }


            // A vertical origin at half the line spacing centres each text line on its y
            // coordinate.
            Vector2 origin = new Vector2(0, ScreenManager.Font.LineSpacing / 2);
            // The clock advances here rather than in an update method, so time on this screen
            // counts only while it is being drawn.
            tiempo += (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (tiempo > 1)
            {
                if(sonido1==true)
                {
                    sonido = soundBank.GetCue("minigun");
                    sonido.Play();
                    sonido1 = false;
                }
                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "Score", new Vector2(315, 264 - this.ScreenManager.Font.LineSpacing + 10), Color.White, 0, origin, 1, SpriteEffects.None, 0);
                // Values are right-aligned at x 965 by subtracting their measured width. Each text
                // row sits 24 pixels below the top of its bar (264 against 240, then 56 further
                // per row).
                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, DatoGeneralesStaticos.scoreJugador.ToString(), new Vector2(965 - ScreenManager.Font.MeasureString(DatoGeneralesStaticos.scoreJugador.ToString()).X, 264 - this.ScreenManager.Font.LineSpacing + 10), Color.White, 0, origin, 1, SpriteEffects.None, 0);
            }

            if (tiempo > 2)
            {
                if (sonido2 == true)
                {
                    sonido = soundBank.GetCue("minigun");
                    sonido.Play();
                    sonido2 = false;
                }
                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "Money", new Vector2(315, 320 - this.ScreenManager.Font.LineSpacing + 10), Color.White, 0, origin, 1, SpriteEffects.None, 0);
                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, DatoGeneralesStaticos.dineroJugador.ToString(), new Vector2(965 - ScreenManager.Font.MeasureString(DatoGeneralesStaticos.dineroJugador.ToString()).X, 320 - this.ScreenManager.Font.LineSpacing + 10), Color.White, 0, origin, 1, SpriteEffects.None, 0);
            }

            if (tiempo > 3)
            {
                if (sonido3 == true)
                {
                    sonido = soundBank.GetCue("minigun");
                    sonido.Play();
                    sonido3 = false;
                }
                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "Deads", new Vector2(315, 376 - this.ScreenManager.Font.LineSpacing + 10), Color.White, 0, origin, 1, SpriteEffects.None, 0);
                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, DatoGeneralesStaticos.zombisMuertosTotalPartida.ToString(), new Vector2(965 - ScreenManager.Font.MeasureString(DatoGeneralesStaticos.zombisMuertosTotalPartida.ToString()).X, 376 - this.ScreenManager.Font.LineSpacing + 10), Color.White, 0, origin, 1, SpriteEffects.None, 0);
            }

            if (tiempo > 4)
            {
                if (sonido4 == true)
                {
                    sonido = soundBank.GetCue("minigun");
                    sonido.Play();
                    sonido4 = false;
                }
                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, "Waves", new Vector2(315, 432 - this.ScreenManager.Font.LineSpacing + 10), Color.White, 0, origin, 1, SpriteEffects.None, 0);
                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, DatoGeneralesStaticos.numeroOleadaFinal.ToString(), new Vector2(965 - ScreenManager.Font.MeasureString(DatoGeneralesStaticos.numeroOleadaFinal.ToString()).X, 432 - this.ScreenManager.Font.LineSpacing + 10), Color.White, 0, origin, 1, SpriteEffects.None, 0);
            }

            if (tiempo > 5)
            {
                if (sonido5 == true)
                {
                   sonido = soundBank.GetCue("equipamientoCompra");
                   sonido.Play();
                    sonido5 = false;
                }
                // The Total label uses the red font, while its value keeps the default font.
                ScreenManager.SpriteBatch.DrawString(ScreenManager.FontRojo, "Total", new Vector2(315, 488 - this.ScreenManager.Font.LineSpacing + 10), Color.White, 0, origin, 1, SpriteEffects.None, 0);
                ScreenManager.SpriteBatch.DrawString(ScreenManager.Font, DatoGeneralesStaticos.totalScoreJugador.ToString(), new Vector2(965 - ScreenManager.Font.MeasureString(DatoGeneralesStaticos.totalScoreJugador.ToString()).X, 488 - this.ScreenManager.Font.LineSpacing + 10), Color.White, 0, origin, 1, SpriteEffects.None, 0);
                // Set on every frame after five seconds, which opens input handling in
                // HandleInput.
                puedeSalir = true;
            }

            ScreenManager.SpriteBatch.End();
        }

    }
}
