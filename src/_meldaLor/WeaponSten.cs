/*
 * Drives the Sten sprite in the first-person view from a static set of frames that Load fills once
 * for every instance. Inicializa places the gun at the bottom centre of the 1280×720 screen.
 * UpdateAnimacion bobs the gun while the player walks and steps through the firing frames while
 * playing the "sten" sound cue. draw renders whichever frame is current. Load must run before
 * Inicializa or draw, since both index texturasArma.
 */
using System;
using SynapseGaming.LightingSystem.Rendering;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace _meldaLor
{
    public class WeaponSten : Weapon
    {
        static Texture2D[] texturasArma;
       
        public int movimientoArmar;
        public float acumuladoRetroceso;
        public float velocidadRetroceso = 0.1f;

        public Cue sonidoArma;
        /// <summary>
        /// The phase angle for the walking bob only ever grows, and Math.Sin keeps the resulting
        /// offset within its range.
        /// </summary>
        float velicadaAnimacionArma = 0;

        public WeaponSten()
            : base()
        {
            Dinero = 5;
            automatica = true;
            estaAndando = false;
            animacionActiva = false;
            frameActual = 0;
            maxAnimacion = 5;
            time = 0;
            animacionSpeed = 0.01f;
            Daño = 4;
            acumuladoRetroceso = 0;
            vibracion = 0;
            vibracionDefaul = 0.5f;
        }

        public static void Load(ContentManager content)
        {
            if (content != null)
            {
                // Frames 0 to 5 are loaded, and maxAnimacion is 5, so the firing animation only
                // steps through loaded frames.
                texturasArma = new Texture2D[12];
                texturasArma[0] = content.Load<Texture2D>("Weapon/Sten0");
                texturasArma[1] = content.Load<Texture2D>("Weapon/Sten1");
                texturasArma[2] = content.Load<Texture2D>("Weapon/Sten2");
                texturasArma[3] = content.Load<Texture2D>("Weapon/Sten3");
                texturasArma[4] = content.Load<Texture2D>("Weapon/Sten4");
                texturasArma[5] = content.Load<Texture2D>("Weapon/Sten5");
            }

        }
        public void Inicializa()
        {
            // The sprite is drawn around its centre, so subtracting half the height makes its
            // bottom edge touch the screen bottom; for a 300-pixel frame, Y is 570 and the sprite
            // spans 420 to 720.
            armaPosicionYDefaul = 720 - texturasArma[0].Height / 2;
            Position = new Vector2(1280 / 2, 720 - texturasArma[0].Height / 2);
        }

        public override void reiniciaSonido()
        {
            if (sonidoArma!=null && sonidoArma.IsPlaying)
            {
                sonidoArma.Stop(AudioStopOptions.Immediate);
            }
        }
           

        public override void UpdateAnimacion(GameTime gameTime, float aniArmaAndar, SoundBank soundBank)
        {
            if (estaAndando==true)
            {
                // A step of exactly 0.02 gives a quick, small bob, since the phase rises by 0.2
                // per call and the int cast keeps the offset between −4 and 4 pixels; any other
                // step raises it by five times the step, with a swing of up to 8 pixels.
                if (aniArmaAndar==0.02f)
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
            if (animacionActiva==true)
            {
                // time builds up by the game's per-frame movement factor on each call while the
                // firing animation runs.
                time += ZSurvivalsGame.movimientoPorSegundo;
                 
                 if (sonidoArma == null)
                 {
                    sonidoArma = soundBank.GetCue("sten");
                 }
                

                  // A fresh cue is fetched before each play because an XACT Cue that has stopped
                  // cannot be played again; while one is still playing, firing goes on without
                  // restarting it.
                  if (sonidoArma.IsPlaying!=true)
                  {
                    sonidoArma = soundBank.GetCue("sten");
                    sonidoArma.Play();
                  }

                  // Once time passes 0.01 the animation advances a frame; stepping past frame 5
                  // returns to frame 0, sets proximoDisparo so the next shot can fire, and stops
                  // the animation.
                  if (time > animacionSpeed)
                  {
                      frameActual++;

                      if (frameActual > maxAnimacion)
                      {
                          proximoDisparo = true;
                          frameActual = 0;
                          time = 0;
                          animacionActiva = false;
                          return;

                      }

                      time = 0;
                  }
                
            }
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            // Subtracting movimientoArmar lifts the sprite when the bob is positive; the centre
            // origin means Position marks the middle of the frame, drawn at layer depth 1.
            spriteBatch.Draw(texturasArma[frameActual], new Rectangle((int)Position.X, (int)Position.Y - movimientoArmar, texturasArma[frameActual].Width, texturasArma[frameActual].Height), null, Color.White, 0f, new Vector2(texturasArma[frameActual].Width / 2, texturasArma[frameActual].Height / 2), SpriteEffects.None, 1f); 
        }
    }
}
