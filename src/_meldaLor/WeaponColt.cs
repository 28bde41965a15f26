/*
 * Defines the pistol: a static six-frame texture set shared by all instances, a walking bob
 * offset, and a single-shot firing animation with its sound. Load must run before Inicializa or
 * draw, because both read the static textures. While animacionActiva is set, UpdateAnimacion steps
 * frameActual from 0 to maxAnimacion. It then rewinds to frame 0, sets proximoDisparo and ends the
 * animation, and draw renders the current frame offset by movimientoArmar.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace _meldaLor
{
    public class WeaponColt:Weapon
    {
        /// <summary>
        /// Frames 0 to 5, indexed by frameActual. The array is static, so every WeaponColt shares
        /// one set.
        /// </summary>
        static Texture2D[] texturasArma;
        
        public int movimientoArmar=0;
        public float acumuladoRetroceso=0;
        public float velocidadRetroceso = 0.1f;
        public Cue sonidoPistola;
        /// <summary>
        /// Phase of the walking bob in radians. It grows on each update while estaAndando is set.
        /// </summary>
        float velicadaAnimacionArma = 0;

        /// <summary>
        /// carga todas las variables
        /// </summary>
        public WeaponColt()
            : base()
        {
            Dinero = 15;//queda como nueva(si ganas mucho del enemigo a la mierda la thompson)

            //animaciones y demás
            automatica= false;
            estaAndando=false;
            animacionActiva = false;
            frameActual = 0;
            maxAnimacion = 5;
            time = 0;
            animacionSpeed = (float)0.02;
            Daño = 1;
            acumuladoRetroceso = 0;
            retroceso = (float)0.005;
            vibracionDefaul = 0.4f;
        }

       /// <summary>
       /// este metodo se encarga de cargar las texturas de este arma
       /// </summary>
        public static void Load(ContentManager content,SoundBank soundBank)
        {
            if (content != null)
            {
                //cargamos todas las texturas
                texturasArma = new Texture2D[6];
                texturasArma[0] = content.Load<Texture2D>("Weapon/Colt0");
                texturasArma[1] = content.Load<Texture2D>("Weapon/Colt1");
                texturasArma[2] = content.Load<Texture2D>("Weapon/Colt2");
                texturasArma[3] = content.Load<Texture2D>("Weapon/Colt3");
                texturasArma[4] = content.Load<Texture2D>("Weapon/Colt4");
                texturasArma[5] = content.Load<Texture2D>("Weapon/Colt5");
            }
        }

        public void Inicializa()
        {
            // Draw centres the texture on Position, so a y of 720 minus half the height puts the
            // bottom edge at 720. For example, a height of 400 gives y 520.
            armaPosicionYDefaul = 720-texturasArma[0].Height / 2;
            Position = new Vector2(640, 720-texturasArma[0].Height / 2);
        }

        public override void reiniciaSonido()
        {
            //comprobamos si sonaba el sonido del arma y lo paramos, sino nos tapamos los oidos
            if (this.sonidoPistola != null)
            {
                if (this.sonidoPistola.IsPlaying == true)
                {
                    // AsAuthored lets the cue end according to its authored settings instead of
                    // cutting it off at once.
                    this.sonidoPistola.Stop(AudioStopOptions.AsAuthored);
                }
            }
        }

        public override void UpdateAnimacion(GameTime gameTime, float aniArmaAndar, SoundBank soundBank)
        {
                    if(estaAndando==true)
                    {
                        // An exact float match picks the slow bob: the phase gains 0.2 per update
                        // with an amplitude of 4 pixels. Any other value advances the phase by
                        // aniArmaAndar × 5 with amplitude 8, so 0.04 gives +0.2 with amplitude 8.
                        // The int cast truncates toward zero.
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
                        time += (float)gameTime.ElapsedGameTime.TotalSeconds;

                        //controlamos el sonido 
                        if (this.sonidoPistola == null)
                            this.sonidoPistola = soundBank.GetCue("pistol");
                        // The first GetCue gives a cue that is not yet playing, so it is replaced
                        // and played at once. After that, a new cue is fetched and played each
                        // time the previous one finishes while the animation runs.
                        if (this.sonidoPistola.IsPlaying == false)
                        {
                            this.sonidoPistola = soundBank.GetCue("pistol");
                            sonidoPistola.Play();
                        }

                        // At most one frame advances per call, and resetting time to 0 discards
                        // any time beyond animacionSpeed.
                        if (time > animacionSpeed)
                        {
                            frameActual++;
                            // Past the last frame the shot is complete: rewind to frame 0 and
                            // allow the next shot.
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
            // Subtracting movimientoArmar lifts the weapon when the bob sine is positive. The
            // layer depth is 1.
            spriteBatch.Draw(texturasArma[frameActual], new Rectangle((int)Position.X, (int)Position.Y - movimientoArmar, texturasArma[frameActual].Width, texturasArma[frameActual].Height), null, Color.White, 0, new Vector2(texturasArma[frameActual].Width / 2, texturasArma[frameActual].Height / 2), SpriteEffects.None, 1);
        }

    }
}
