/*
 * Holds the pump shotgun's shared sprites and its animation state for each instance. Load fills a
 * static table of 18 frames that every instance draws from, so it has to run before Inicializa,
 * which reads the height of frame 0. While animacionActiva is set, UpdateAnimacion moves
 * frameActual one step at a time. It plays the shot cue on the step that leaves frame 0 and the
 * pump cue on the step that leaves frame 8. Apart from that it computes the walking bob, and draw
 * shows the current frame lifted by that bob.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace _meldaLor
{
    /// <summary>
    /// Escopeta de corredera, un disparo por pulsacion. Frames 0 to 5 fire, 6 and 7 hold, and 8 to
    /// 17 pump the next shell. proximoDisparo is set only after frame 17.
    /// </summary>
    public class WeaponM18 : Weapon
    {
        static Texture2D[] texturasArma;

        public int movimientoArmar = 0;
        public float acumuladoRetroceso = 0;
        public float velocidadRetroceso = 0.01f;
        public Cue sonidoCarga;
        public Cue sonidoDisparo;
        float velicadaAnimacionArma = 0;

        public WeaponM18()
            : base()
        {
            Dinero = 20;

            automatica = false;
            estaAndando = false;
            animacionActiva = false;
            frameActual = 0;
            maxAnimacion = 17;
            time = 0;
            // At 60 updates per second one update adds about 0.0167 s, so each step needs two
            // updates to pass 0.02 s; the 18 steps of a cycle take 36 updates, about 0.6 s, before
            // proximoDisparo is raised.
            animacionSpeed = (float)0.02;
            Daño = 30;
            acumuladoRetroceso = 0;
            retroceso = (float)0.5;
            vibracion = 0f;
            vibracionDefaul = 0.6f;
            // Cerca del zombi la escopeta lo revienta, como la GunB.
            Distancia = 9.5f;
        }

        public static void Load(ContentManager content)
        {
            if (content != null)
            {
                // Eighteen slots, so frameActual from 0 to maxAnimacion 17 always indexes a
                // texture; the later slots reuse loaded textures instead of loading new ones.
                texturasArma = new Texture2D[18];
                //disparo
                for (int i = 0; i < 6; i++)
                    texturasArma[i] = content.Load<Texture2D>("Weapon/M18_" + i);
                // Frames 6 and 7 show the resting image, which gives the pause between the shot
                // and the pump.
                texturasArma[6] = texturasArma[0];
                texturasArma[7] = texturasArma[0];
                //corredera: cada imagen dura dos frames y termina en reposo
                texturasArma[8] = texturasArma[9] = content.Load<Texture2D>("Weapon/M18_6");
                texturasArma[10] = texturasArma[11] = content.Load<Texture2D>("Weapon/M18_7");
                texturasArma[12] = texturasArma[13] = content.Load<Texture2D>("Weapon/M18_8");
                // The pump closes on M18_6 again and ends on the resting image, so frame 17
                // matches frame 0 after the reset.
                texturasArma[14] = texturasArma[15] = texturasArma[8];
                texturasArma[16] = texturasArma[17] = texturasArma[0];
            }
        }

        public override void reiniciaSonido()
        {
            //comprobamos si sonaba el sonido del arma y lo paramos, sino nos tapamos los oidos
            if (this.sonidoDisparo != null && this.sonidoDisparo.IsPlaying)
            {
                this.sonidoDisparo.Stop(AudioStopOptions.AsAuthored);
            }
        }

        public void Inicializa()
        {
            // The sprite is drawn centered on Position, so this puts its bottom edge on y 720.
            armaPosicionYDefaul = 720 - texturasArma[0].Height / 2;
            Position = new Vector2(640, 720 - texturasArma[0].Height / 2);
        }

        public override void UpdateAnimacion(GameTime gameTime, float aniArmaAndar, SoundBank soundBank)
        {
            if (estaAndando == true)
            {
                // The exact value 0.02 picks a phase step of 0.2 and a swing of 4 pixels; any
                // other value steps the phase by aniArmaAndar × 5 and swings 8. The int cast
                // truncates, so the offset moves in whole pixels within ±4 or ±8.
                if (aniArmaAndar == 0.02f)
                {
                    velicadaAnimacionArma = velicadaAnimacionArma + (aniArmaAndar * 10);
                    movimientoArmar = (int)(Math.Sin(velicadaAnimacionArma) * 4);
                }
                else
                {
                    velicadaAnimacionArma = velicadaAnimacionArma + (aniArmaAndar * 5);
                    movimientoArmar = (int)(Math.Sin(velicadaAnimacionArma) * 8);
                }
            }

            if (animacionActiva == true)
            {
                // This timer uses gameTime, and time is reset to 0 instead of being reduced, so
                // any excess over 0.02 s is dropped.
                time += (float)gameTime.ElapsedGameTime.TotalSeconds;

                if (time > animacionSpeed)
                {
                    // A Cue plays only once, so a fresh one is fetched for each shot and each pump.
                    if (frameActual == 0)
                    {
                        this.sonidoDisparo = soundBank.GetCue("garand");
                        sonidoDisparo.Play();
                    }
                    if (frameActual == 8)
                    {
                        this.sonidoCarga = soundBank.GetCue("Shotgun reload");
                        sonidoCarga.Play();
                    }

                    frameActual++;
                    // After frame 17 the index wraps to 0, the animation stops and proximoDisparo
                    // is raised.
                    if (frameActual > maxAnimacion)
                    {
                        proximoDisparo = true;
                        frameActual = 0;
                        animacionActiva = false;
                    }
                    time = 0;
                }
            }
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            // A positive movimientoArmar moves the sprite up; the origin at half the texture size
            // is what makes Position the sprite's center.
            spriteBatch.Draw(texturasArma[frameActual], new Rectangle((int)Position.X, (int)Position.Y - movimientoArmar, texturasArma[frameActual].Width, texturasArma[frameActual].Height), null, Color.White, 0, new Vector2(texturasArma[frameActual].Width / 2, texturasArma[frameActual].Height / 2), SpriteEffects.None, 1);
        }
    }
}
