/*
 * Defines the automatic submachine gun: static textures filled by Load, a walking bob, and a
 * six-frame firing animation with a repeating shot sound. It follows the same frame cycle as the
 * other weapons, with automatica set. Its animation clock advances by
 * ZSurvivalsGame.movimientoPorSegundo instead of this call's elapsed game time. Load must run
 * before Inicializa or draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace _meldaLor
{
    public class WeaponThompson:Weapon
    {
        /// <summary>
        /// Load allocates 12 slots and fills indices 0 to 5. frameActual only goes up to
        /// maxAnimacion 5.
        /// </summary>
        static Texture2D[] texturasArma;
        
        public int movimientoArmar=0;
        public float acumuladoRetroceso=0;
        public float velocidadRetroceso = 0.1f;
        public Cue sonidoArma;
        /// <summary>
        /// Walking bob phase in radians, advanced only while estaAndando is set.
        /// </summary>
        float velicadaAnimacionArma = 0;

        public WeaponThompson()
            : base()
        {
            Dinero = 5;//la idea inicial es que esta sea la más barata de todas
            automatica = true;
            estaAndando = false;
            animacionActiva = false;
            frameActual = 0;
            maxAnimacion = 5;
            time = 0;
            // Each frame step needs more than 0.016 of accumulated time, and each shot deals Daño
            // 5.
            animacionSpeed = 0.016f;
            Daño = 5;
            acumuladoRetroceso = 0;
            vibracion = 0;
            vibracionDefaul = 0.5f;
        }

        public static void Load(ContentManager content)
        {
            if (content != null)
            {
                texturasArma = new Texture2D[12];
                texturasArma[0] = content.Load<Texture2D>("Weapon/Thompson0");
                texturasArma[1] = content.Load<Texture2D>("Weapon/Thompson1");
                texturasArma[2] = content.Load<Texture2D>("Weapon/Thompson2");
                texturasArma[3] = content.Load<Texture2D>("Weapon/Thompson3");
                texturasArma[4] = content.Load<Texture2D>("Weapon/Thompson4");
                texturasArma[5] = content.Load<Texture2D>("Weapon/Thompson5");
            }
        }

        public void Inicializa()
        {
            // Puts the bottom edge of frame 0 at y 720 when it is drawn centred on Position.
            armaPosicionYDefaul = 720-texturasArma[0].Height / 2;
            Position = new Vector2(640, 720-texturasArma[0].Height / 2);
        }

        public override void reiniciaSonido()
        {
            //comprobamos si sonaba el sonido del arma y lo paramos, sino nos tapamos los oidos
            if (this.sonidoArma != null)
            {
                if (this.sonidoArma.IsPlaying == true)
                {
                    // AsAuthored ends the cue according to its authored settings instead of
                    // cutting it off.
                    this.sonidoArma.Stop(AudioStopOptions.AsAuthored);
                }
            }
        }

        public override void UpdateAnimacion(GameTime gameTime, float aniArmaAndar, SoundBank soundBank)
        {
                    if (estaAndando == true)
                    {
                        // An exact 0.02 gives a phase step of 0.2 with amplitude 4 pixels. Other
                        // values step by aniArmaAndar × 5 with amplitude 8.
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
                        // Adds the shared per-frame value from ZSurvivalsGame instead of gameTime,
                        // so this animation's pace follows that value.
                        time += ZSurvivalsGame.movimientoPorSegundo;

                        //controlamos el sonido 
                        if (this.sonidoArma == null)
                            this.sonidoArma = soundBank.GetCue("thompson");
                        // Replaces the thompson cue with a fresh one and plays it whenever the
                        // previous one has ended, as long as the animation stays active.
                        if (this.sonidoArma.IsPlaying == false)
                        {
                            this.sonidoArma = soundBank.GetCue("thompson");
                            sonidoArma.Play();
                        }

                        if (time > animacionSpeed)
                        {
                            frameActual++;
                            // After frame 5 the cycle ends: rewind, clear animacionActiva and set
                            // proximoDisparo.
                            if (frameActual > maxAnimacion)
                            {
                                proximoDisparo = true;
                                frameActual = 0;
                                time = 0;
                                animacionActiva = false;
                            }
                            else
                            {
                                time = 0;
                            }
                        }
                    }
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            // Draws the current frame centred on Position, lifted by movimientoArmar.
            spriteBatch.Draw(texturasArma[frameActual], new Rectangle((int)Position.X, (int)Position.Y - movimientoArmar, texturasArma[frameActual].Width, texturasArma[frameActual].Height), null, Color.White, 0, new Vector2(texturasArma[frameActual].Width / 2, texturasArma[frameActual].Height / 2), SpriteEffects.None, 1);
        }
    }
}
