/*
 * Defines a shotgun-style weapon whose 18-frame animation covers both the shot and a reload in one
 * cycle. The shot uses frames 0 to 5 followed by two copies of frame 0, and the reload uses frames
 * 8 to 17. Textures are static and filled by Load, which must run before Inicializa or draw. While
 * animacionActiva is set, UpdateAnimacion advances one frame each time more than animacionSpeed
 * has elapsed. It plays the shot cue when leaving frame 0 and the reload cue from frame 6 onward,
 * then rewinds and sets proximoDisparo after frame 17.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace _meldaLor
{
    class WeaponGunB : Weapon
    {
        // 18 slots, one per frame index 0 to 17 (maxAnimacion).
        static Texture2D[] texturasArma = new Texture2D[18];

        public int movimientoArmar = 0;
        public float acumuladoRetroceso = 0;
        public float velocidadRetroceso = 0.01f;
        public Cue sonidoCarga;
        public Cue sonidoDisparo;
        /// <summary>
        /// Walking bob phase in radians, advanced only while estaAndando is set.
        /// </summary>
        float velicadaAnimacionArma = 0;

        public WeaponGunB()
            : base()
        {
            Dinero = 20;

            automatica = false;
            estaAndando = false;
            animacionActiva = false;
            frameActual = 0;
            maxAnimacion = 17;
            time = 0;
            animacionSpeed = (float)0.02;
            Daño = 75;
            acumuladoRetroceso = 0;
            // Damage 75 and recoil 0.5, compared with the pistol's 1 and 0.005.
            retroceso = (float)0.5;
            vibracion = 0f;
            vibracionDefaul = 0.5f;
            Distancia = 9.5f;

        }

        public static void Load(ContentManager content)
        {
            if (content != null)
            {
                //descarga
                texturasArma[0] = content.Load<Texture2D>("Weapon/GunB0");//0
                texturasArma[1] = content.Load<Texture2D>("Weapon/GunB1");//1
                texturasArma[2] = content.Load<Texture2D>("Weapon/GunB2");//2
                texturasArma[3] = content.Load<Texture2D>("Weapon/GunB3");//3
                texturasArma[4] = content.Load<Texture2D>("Weapon/GunB4");//4
                texturasArma[5] = content.Load<Texture2D>("Weapon/GunB5");//5
                // Slots 6 and 7 repeat the first frame, showing the resting image for two steps
                // between the shot and the reload.
                texturasArma[6] = texturasArma[0];
                texturasArma[7] = texturasArma[0];
                //carga
                texturasArma[8] = content.Load<Texture2D>("Weapon/GunB6");//6
                // Loading the same asset name again returns the ContentManager's cached texture.
                // Each reload image fills two consecutive slots, so it lasts two animation steps.
                texturasArma[9] = content.Load<Texture2D>("Weapon/GunB6");
                texturasArma[10] = content.Load<Texture2D>("Weapon/GunB7");//7
                texturasArma[11] = content.Load<Texture2D>("Weapon/GunB7");
                texturasArma[12] = content.Load<Texture2D>("Weapon/GunB8");//8
                texturasArma[13] = content.Load<Texture2D>("Weapon/GunB8");
                // The reload ends by showing GunB6 and then GunB7 again, two slots each, up to
                // frame 17.
                texturasArma[14] = texturasArma[8];
                texturasArma[15] = texturasArma[8];
                texturasArma[16] = texturasArma[7];
                texturasArma[17] = texturasArma[7];
            }
        }

        public override void reiniciaSonido()
        {
            //comprobamos si sonaba el sonido del arma y lo paramos, sino nos tapamos los oidos
            if (this.sonidoDisparo != null)
            {
                if (this.sonidoDisparo.IsPlaying == true)
                {
                    // Stops only the shot cue; a reload cue that is playing is left alone.
                    this.sonidoDisparo.Stop(AudioStopOptions.AsAuthored);
                }
            }
        }

        public void Inicializa()
        {
            // Uses frame 0's height so the texture's bottom edge sits at y 720 when drawn centred
            // on Position.
            armaPosicionYDefaul = 720 - texturasArma[0].Height / 2;
            Position = new Vector2(640, 720-texturasArma[0].Height / 2);
        }

        public override void UpdateAnimacion(GameTime gameTime, float aniArmaAndar, SoundBank soundBank)
        {
            if (estaAndando == true)
            {
                // The bob matches the other weapons: exactly 0.02 gives a phase step of 0.2 with
                // amplitude 4, and other values step by aniArmaAndar × 5 with amplitude 8.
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

                // Sounds are checked only when a frame step happens. The shot cue therefore starts
                // on the step leaving frame 0, up to animacionSpeed after activation.
                if (time > animacionSpeed)
                {
                    //controlo el sonido 
                    if (frameActual == 0)
                    {
                        if (this.sonidoDisparo == null)
                            this.sonidoDisparo = soundBank.GetCue("laserEscopeta");
                        if (this.sonidoDisparo.IsPlaying == false)
                        {
                            this.sonidoDisparo = soundBank.GetCue("laserEscopeta");
                            sonidoDisparo.Play();
                        }
                    }

                    //controlo el sonido 
                    if (frameActual > 5)
                    {                      
                        if (this.sonidoCarga == null)
                            this.sonidoCarga = soundBank.GetCue("Shotgun reload");
                        if (this.sonidoCarga.IsPlaying == false)
                        {
                            this.sonidoCarga = soundBank.GetCue("Shotgun reload");
                            sonidoCarga.Play();
                        }
                    }

                    //animacion de la escopeta
                    frameActual++;
                    // One cycle takes 18 steps of more than 0.02 s each, so at least about 0.36 s
                    // passes before proximoDisparo allows the next shot.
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
            spriteBatch.Draw(texturasArma[frameActual], new Rectangle((int)Position.X, (int)Position.Y - movimientoArmar, texturasArma[frameActual].Width, texturasArma[frameActual].Height), null, Color.White, 0, new Vector2(texturasArma[frameActual].Width / 2, texturasArma[frameActual].Height / 2), SpriteEffects.None, 1);
        }
    }
}
