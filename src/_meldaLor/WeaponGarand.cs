/*
 * Runs the Garand sprite weapon: a six-frame firing animation, a sine-based walking bob and a
 * firing sound cue. Load must fill the shared static textures before Inicializa or draw is called
 * on any instance. UpdateAnimacion advances state once per frame, and draw reads frameActual and
 * movimientoArmar from it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace _meldaLor
{
    class WeaponGarand : Weapon
    {
        #region vars
        /// <summary>
        /// Shared by every instance. Holds frames 0 to 5, which matches maxAnimacion = 5.
        /// </summary>
        static Texture2D[] texturasArma;
        /// <summary>
        /// Vertical offset in pixels from the walking bob. draw subtracts it from Y.
        /// </summary>
        public int movimientoArmar;
        float velicadaAnimacionArma;
        // Esto es todo el efecto de retroceso que tiene el arma.
        public float acumuladoRetroceso;
        public float velocidadRetroceso = 0.1f;
        public Cue sonidoGarand;

        #endregion

        public WeaponGarand()
        {
            Dinero = 15;
            automatica = false;
            estaAndando = false;
            animacionActiva = false;
            frameActual = 0;
            maxAnimacion = 5;
            time = 0.0f;
            animacionSpeed = 0.02f;
            Daño = 4;
            acumuladoRetroceso = 0.0f;
            vibracion = 0.0f;
            vibracionDefaul = 0.5f;

        }
        public static void Load(ContentManager content)
        {
            if (content != null)
            {
                texturasArma = new Texture2D[6];
                texturasArma[0] = content.Load<Texture2D>("Weapon/Garand0");
                texturasArma[1] = content.Load<Texture2D>("Weapon/Garand1");
                texturasArma[2] = content.Load<Texture2D>("Weapon/Garand2");
                texturasArma[3] = content.Load<Texture2D>("Weapon/Garand3");
                texturasArma[4] = content.Load<Texture2D>("Weapon/Garand4");
                texturasArma[5] = content.Load<Texture2D>("Weapon/Garand5");
            }
        }

        public void Inicializa()
        {
            // With the centered draw origin, a Y of 720 minus half the height puts the bottom edge
            // of frame 0 at 720.
            armaPosicionYDefaul = 720 - (texturasArma[0].Height / 2);
            // Sólo para la POSICIÓN DEL ARMA
            Position = new Vector2(640f, 720 - (texturasArma[0].Height / 2));
        }

        public override void reiniciaSonido() {
            if (sonidoGarand != null && sonidoGarand.IsPlaying) { 
                sonidoGarand.Stop(AudioStopOptions.Immediate);
            }
        }
        public override void UpdateAnimacion(GameTime gameTime, float aniArmaAndar, SoundBank soundBank)
        {
            if (estaAndando)
            {
                // This is an exact float comparison. 0.02f steps the phase by 0.2 with a 4-pixel
                // swing. Any other value, for example 0.04, steps by 0.2 with an 8-pixel swing.
                if(aniArmaAndar == 0.02f)
                {
                    velicadaAnimacionArma += aniArmaAndar * 10;
                    movimientoArmar = (int)(System.Math.Sin(velicadaAnimacionArma) * 4);
                }
                else
                {
                    velicadaAnimacionArma += aniArmaAndar * 5;
                    movimientoArmar = (int)(System.Math.Sin(velicadaAnimacionArma) * 8);

                }

            }
            if (animacionActiva)
            {
                time += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (sonidoGarand == null)
                {
                    sonidoGarand = soundBank.GetCue("garand");
                }
                // Once a cue stops it cannot be replayed, so a new cue is fetched from the sound
                // bank each time the previous one is no longer playing.
                if (!sonidoGarand.IsPlaying) { 
                    sonidoGarand = soundBank.GetCue("garand");
                    sonidoGarand.Play();
                }

                // With animacionSpeed at 0.02 s, the frame advances once per update that pushes
                // time past 0.02. Going from frame 5 to 6 exceeds maxAnimacion, so the cycle
                // resets to frame 0 and allows the next shot.
                if (time > animacionSpeed)
                {
                    frameActual++;
                    if (frameActual > maxAnimacion)
                    {
                        proximoDisparo = true;
                        frameActual = 0;
                        time = 0.0f;
                        animacionActiva = false;
                    }
                    else
                        time = 0.0f;

                }

            }
        }
        public override void draw(SpriteBatch spriteBatch)
        {
            // The origin is the texture center, so Position marks the sprite's center.
            spriteBatch.Draw(texturasArma[frameActual], new Rectangle((int)Position.X, (int)Position.Y - movimientoArmar, texturasArma[frameActual].Width, texturasArma[frameActual].Height), null, Color.White, 0.0f, new Vector2(texturasArma[frameActual].Width / 2, texturasArma[frameActual].Height / 2), SpriteEffects.None, 1);
        }
    }
}
