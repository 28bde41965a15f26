/*
 * Animates and draws a laser weapon sprite centred at the bottom of a 1280 by 720 screen. The
 * static Load must fill both shared texture arrays before Inicializa or draw run, since both index
 * them unchecked. Each UpdateAnimacion call either steps the firing frames in texturasArma,
 * keeping the pistolaLaser cue playing and setting proximoDisparo when they end, or loops the idle
 * frames in texturasAnimacion. Both modes share the inherited time accumulator. While estaAndando
 * is set, a sine bob is added that draw subtracts from the sprite's Y.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace _meldaLor
{
    // Una versión de Pistola.
    internal class WeaponLaser : Weapon
    {
        /// <summary>
        /// Both texture arrays are static: four slots each, indices 0 to 3, matching the four
        /// textures Load puts in each array and the frame counters, which wrap after 3.
        /// </summary>
        static Texture2D[] texturasArma = new Texture2D[4];
        static Texture2D[] texturasAnimacion = new Texture2D[4]; // lo animaremos cuando deje de andar

        /// <summary>
        /// Vertical bob in pixels, truncated from a sine, so it stays within -4..4 or -8..8
        /// depending on the branch in UpdateAnimacion.
        /// </summary>
        public int movimientoArmar;
        public float acumuladoRetroceso;
        public float velocidadRetroceso = 0.01f;

        private int _maximoFramesAnimacion; // Limite animaciones de cargar
        /// <summary>
        /// Seconds per idle frame; 0.2 against the 0.02 of animacionSpeed, so the idle loop runs
        /// ten times slower than firing.
        /// </summary>
        private float animacionSpeedLaser;
        private int frameActualAnimacion;
        private bool animacionArmaActiva = true;

        public Cue sonidoPistola;

        /// <summary>
        /// Sine phase in radians for the walking bob; it only grows and is kept between walks.
        /// </summary>
        private float velicadaAnimacionArma;

        /// <summary>
        /// Frame limits of 3 match the four slots per texture array, so frame indices stay within 0
        /// to 3.
        /// </summary>
        public WeaponLaser()
        {
            Dinero = 25;
            automatica = false;
            estaAndando = false;
            animacionActiva = false;
            frameActual = 0;
            frameActualAnimacion = 0;
            maxAnimacion = 3;
            _maximoFramesAnimacion = 3;
            time = 0;
            animacionSpeed = 0.02f;
            animacionSpeedLaser = (float)0.2;
            Daño = 100;
            acumuladoRetroceso = 0;
            vibracion = 0.0f;
            vibracionDefaul = 0.5f;
            animacionArmaActiva = true;
        }

        /// <summary>
        /// With a null content nothing is loaded and the arrays keep null entries.
        /// </summary>
        public static void Load(ContentManager content)
        {
            if (content != null)
            {
                texturasArma[0] = content.Load<Texture2D>("Weapon/laser4");
                texturasArma[1] = content.Load<Texture2D>("Weapon/laser5");
                texturasArma[2] = content.Load<Texture2D>("Weapon/laser6");
                texturasArma[3] = content.Load<Texture2D>("Weapon/laser7");

                texturasAnimacion[0] = content.Load<Texture2D>("Weapon/laser0");
                texturasAnimacion[1] = content.Load<Texture2D>("Weapon/laser1");
                texturasAnimacion[2] = content.Load<Texture2D>("Weapon/laser2");
                texturasAnimacion[3] = content.Load<Texture2D>("Weapon/laser3");
            }
        }

        public override void reiniciaSonido()
        {
            if (sonidoPistola != null)
            {
                if (sonidoPistola.IsPlaying)
                {
                    sonidoPistola.Stop(AudioStopOptions.Immediate);
                }
            }
        }

        public void Inicializa()
        {
            // With a 200-pixel-high first texture this gives Y = 620, and since draw uses the
            // texture centre as origin, the sprite's bottom edge lands on the 720 line.
            armaPosicionYDefaul = 720 - texturasArma[0].Height / 2;
            Position = new Vector2(1280 / 2, 720 - texturasArma[0].Height / 2);
        }

        public override void UpdateAnimacion(GameTime gameTime, float aniArmaAndar, SoundBank soundBank)
        {
            if (estaAndando)
            {
                // Exact float comparison: only 0.02f gives the small bob, with phase +0.2 per call
                // and amplitude 4; any other value, such as 0.05, adds 0.25 per call with
                // amplitude 8.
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
                time = time + (float)gameTime.ElapsedGameTime.TotalSeconds;

                if (sonidoPistola == null)
                {
                    sonidoPistola = soundBank.GetCue("pistolaLaser");
                }
                // This catches both a cue just fetched above, which has not started, and one that
                // has finished, so a new cue is fetched and played.
                if (sonidoPistola.IsPlaying == false)
                {
                    sonidoPistola = soundBank.GetCue("pistolaLaser");
                    sonidoPistola.Play();
                }

                if (time > animacionSpeed)
                {
                    // A frame step happens once more than 0.02 s have built up; when frameActual
                    // passes 3 it is reset in the same call, so draw never sees index 4.
                    frameActual++;
                    if (frameActual > maxAnimacion)
                    {
                        proximoDisparo = true;
                        frameActual = 0;
                        frameActualAnimacion = 0;
                        time = 0;
                        animacionActiva = false;
                    }
                    else
                        time = 0;
                }
            }
            else
            {
                // Keeps the next shot starting at its first frame while idle.
                frameActual = 0;
                time = time + (float)gameTime.ElapsedGameTime.TotalSeconds;

                if (time > animacionSpeedLaser)
                {
                    // Idle frames wrap 3 to 0, giving 0,1,2,3,0 over five steps; resetting time
                    // drops any overshoot past 0.2 s.
                    frameActualAnimacion++;
                    if (frameActualAnimacion > _maximoFramesAnimacion)
                    {
                        frameActualAnimacion = 0;
                        time = 0;
                    }
                    else
                        time = 0;
                }
            }
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            if (animacionActiva) // Animación disparo
            {
                // Both branches use the texture centre as origin, so Position marks the sprite's
                // centre, drawn at layer depth 1.
                spriteBatch.Draw(
                    texturasArma[frameActual],
                    new Rectangle(
                        (int)Position.X,
                        (int)Position.Y - movimientoArmar,
                        texturasArma[frameActual].Width,
                        texturasArma[frameActual].Height),
                    null,
                    Color.White,
                    0f, // No rotamos la imagen
                    new Vector2(texturasArma[frameActual].Width / 2, texturasArma[frameActual].Height / 2),
                    SpriteEffects.None,
                    1f);
            }
            else // Animación cuando está quieto
            {
                spriteBatch.Draw(
                   texturasAnimacion[frameActualAnimacion],
                   new Rectangle(
                       (int)Position.X,
                       (int)Position.Y - movimientoArmar,
                       texturasAnimacion[frameActualAnimacion].Width,
                       texturasAnimacion[frameActualAnimacion].Height),
                   null,
                   Color.White,
                   0f, // No rotamos la imagen
                   new Vector2(texturasAnimacion[frameActualAnimacion].Width / 2, texturasAnimacion[frameActualAnimacion].Height / 2),
                   SpriteEffects.None,
                   1f);
            }
        }
    }
}
