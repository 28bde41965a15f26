/*
 * Holds the rotary gun's four shared barrel sprites and its animation state for each instance.
 * While animacionActiva is set, UpdateAnimacion keeps a cue playing and steps through the four
 * frames, ending each cycle with proximoDisparo raised. Its timing uses
 * ZSurvivalsGame.movimientoPorSegundo, the frame time the gameplay screen stored last. Load has to
 * run before Inicializa, which reads the height of frame 0; draw shows the current frame lifted by
 * the walking bob.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace _meldaLor
{
    /// <summary>
    /// Ametralladora rotativa: automatic fire while the trigger is held, four barrel frames per
    /// shot. proximoDisparo turns true when that cycle ends.
    /// </summary>
    public class WeaponMiniGun : Weapon
    {
        static Texture2D[] texturasArma;

        public int movimientoArmar;
        public float acumuladoRetroceso = 0f;
        public float velocidadRetroceso = 0.1f;
        public Cue sonidoArma;
        float velicadaAnimacionArma;

        public WeaponMiniGun()
            : base()
        {
            Dinero = 5;
            automatica = true;
            estaAndando = false;
            animacionActiva = false;
            frameActual = 0;
            // With animacionSpeed 0.01, one update of about 0.0167 s at 60 updates per second
            // passes the threshold by itself. A cycle of four steps therefore takes four updates,
            // roughly 15 cycles a second.
            maxAnimacion = 3;
            time = 0;
            animacionSpeed = 0.01f;
            Daño = 15;
            acumuladoRetroceso = 0f;
            vibracion = 0f;
            vibracionDefaul = 0.7f;
            Distancia = 15f;
        }

        public static void Load(ContentManager content)
        {
            if (content != null)
            {
                texturasArma = new Texture2D[4];
                texturasArma[0] = content.Load<Texture2D>("Weapon/MiniGun0");
                texturasArma[1] = content.Load<Texture2D>("Weapon/MiniGun1");
                texturasArma[2] = content.Load<Texture2D>("Weapon/MiniGun2");
                texturasArma[3] = content.Load<Texture2D>("Weapon/MiniGun3");
            }
        }

        public void Inicializa()
        {
            // The sprite is drawn centered, so this puts its bottom edge on y 720.
            armaPosicionYDefaul = 720 - (texturasArma[0].Height / 2);
            Position = new Vector2(640, 720 - (texturasArma[0].Height / 2));
        }

        public override void reiniciaSonido()
        {
            // The spin sound is stopped at once, without its authored tail, when firing is
            // interrupted.
            if (sonidoArma != null && sonidoArma.IsPlaying)
                sonidoArma.Stop(AudioStopOptions.Immediate);
        }

        public override void UpdateAnimacion(GameTime gameTime, float aniArmaAndar, SoundBank soundBank)
        {
            if (estaAndando)
            {
                // As in WeaponM18, the exact value 0.02 selects a phase step of 0.2 and a swing of
                // 4 pixels; other values step by aniArmaAndar × 5 and swing 8.
                if (aniArmaAndar == 0.02f)
                {
                    velicadaAnimacionArma += aniArmaAndar * 10;
                    movimientoArmar = (int)(Math.Sin(velicadaAnimacionArma) * 4);
                }
                else
                {
                    velicadaAnimacionArma += aniArmaAndar * 5;
                    movimientoArmar = (int)(Math.Sin(velicadaAnimacionArma) * 8);
                }
            }

            if (animacionActiva)
            {
                // Until the gameplay screen has run its first Update this static is 0, and no
                // frame advances.
                time += ZSurvivalsGame.movimientoPorSegundo;

                // An XNA Cue cannot be replayed once it has stopped, so a new one is fetched
                // whenever the last one has ended while firing.
                if (sonidoArma == null || !sonidoArma.IsPlaying)
                {
                    sonidoArma = soundBank.GetCue("minigun");
                    sonidoArma.Play();
                }

                // time resets to 0 instead of carrying the remainder, so each step lasts at least
                // one whole update.
                if (time > animacionSpeed)
                {
                    frameActual++;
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
            // The bob is subtracted from Y, so a positive movimientoArmar raises the barrel image.
            spriteBatch.Draw(texturasArma[frameActual], new Rectangle((int)Position.X, (int)Position.Y - movimientoArmar, texturasArma[frameActual].Width, texturasArma[frameActual].Height), null, Color.White, 0f, new Vector2(texturasArma[frameActual].Width / 2, texturasArma[frameActual].Height / 2), SpriteEffects.None, 1);
        }
    }
}
