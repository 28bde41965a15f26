/*
 * Models an automatic Browning whose eight animation textures are static and shared by all
 * instances. Load must run before Inicializa or draw, since both index texturasArma. Inicializa
 * sets the resting spot at x 640 with the sprite's bottom edge at y 720. Each UpdateAnimacion call
 * bobs the sprite while walking. While a shot animation is active, it keeps the brownig cue
 * playing and steps frames 0 through 7. After the last frame it sets proximoDisparo so the next
 * shot is allowed. draw renders the current frame centred on Position, raised by the bob offset.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace _meldaLor
{
    public class WeaponBrownig : Weapon
    {      
        /// <summary>
        /// Vertical bob offset in pixels; draw subtracts it from Position.Y.
        /// </summary>
        public int movimientoArmar;
        public float acumuladoRetroceso = 0f;
        public float velocidadRetroceso = 0.1f;
        /// <summary>
        /// The cue currently playing for this weapon, replaced with a new one each time the
        /// previous cue stops.
        /// </summary>
        public Cue sonidoArma;

        //time
        float velicadaAnimacionArma;
        /// <summary>
        /// Null until Load runs with a non-null ContentManager.
        /// </summary>
        private static Texture2D[] texturasArma;

        /// <summary>
        /// Sets up an automatic weapon that costs 5, deals 12 damage and has a range of 15, with
        /// frames 0 to 7 at 0.01 per frame. Position is set later in Inicializa.
        /// </summary>
        public WeaponBrownig()
        {
            Dinero = 5;
            automatica = true;
            estaAndando = false;
            animacionActiva = false;
            frameActual = 0;
            maxAnimacion = 7;
            time = 0;
            animacionSpeed = 0.01f;
            this.Daño = 12;
            this.acumuladoRetroceso = 0f;
            vibracion = 0f;
            vibracionDefaul = 0.5f;

            this.Distancia = 15f;
        }

        public static void Load(ContentManager content)
        {
            if (content != null)
            {
                // The eight slots match maxAnimacion 7 as the last index. The repeated assets show
                // Browning1 and Browning2 for two steps each.
                texturasArma = new Texture2D[8];
                texturasArma[0] = content.Load<Texture2D>("Weapon/Browning0");
                texturasArma[1] = content.Load<Texture2D>("Weapon/Browning1");                
                texturasArma[2] = content.Load<Texture2D>("Weapon/Browning1");
                texturasArma[3] = content.Load<Texture2D>("Weapon/Browning2");
                texturasArma[4] = content.Load<Texture2D>("Weapon/Browning2");
                texturasArma[5] = content.Load<Texture2D>("Weapon/Browning3");
                texturasArma[6] = content.Load<Texture2D>("Weapon/Browning4");
                texturasArma[7] = content.Load<Texture2D>("Weapon/Browning5");       
            }
        }

        public void Inicializa()
        {
            // draw uses the texture centre as origin, so this Y puts the bottom edge at 720. For a
            // 200-pixel-high texture, Y is 620 and the sprite spans 520 to 720.
            this.armaPosicionYDefaul = 720 - (texturasArma[0].Height / 2);
            this.Position = new Vector2(640, 720 - (texturasArma[0].Height / 2));
        }

        public override void reiniciaSonido()
        {
            if (sonidoArma != null && sonidoArma.IsPlaying)
                sonidoArma.Stop(AudioStopOptions.Immediate);
        }

        public override void UpdateAnimacion(GameTime gameTime, float aniArmaAndar, SoundBank soundBank)
        {           
            // When not walking, movimientoArmar keeps its last value and the phase is not reset.
            if (estaAndando)
            {
                // This is an exact float comparison. At exactly 0.02 the phase grows by 0.2 per
                // call with amplitude 4. Any other value grows the phase by five times the input
                // with amplitude 8. The int cast truncates: sin 0.9 × 4 = 3.6 gives 3.
                if(aniArmaAndar == 0.02f)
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
       
            if(animacionActiva)
            {
                // Advanced by a static per-frame value from ZSurvivalsGame, not by the gameTime
                // argument.
                time += ZSurvivalsGame.movimientoPorSegundo;

                if (sonidoArma == null)               
                    sonidoArma = soundBank.GetCue("brownig");
                
                // A new cue is fetched and played whenever the previous one is not playing, so the
                // sound restarts each time it ends while the animation runs.
                if (!sonidoArma.IsPlaying)
                {
                    sonidoArma = soundBank.GetCue("brownig");
                    sonidoArma.Play();
                }

                // At most one frame advances per call, however far time has passed animacionSpeed.
                if (time > animacionSpeed)
                {
                    frameActual++;
                    // Frame 8 would be past the eight textures, so the index wraps to 0 before
                    // draw can use it. This also ends the shot and re-arms proximoDisparo.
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
            // The origin is the texture centre and the destination size equals the texture size,
            // so the frame is drawn unscaled and centred on Position, lifted by the bob, at layer
            // depth 1.
            spriteBatch.Draw(texturasArma[frameActual], new Rectangle((int)this.Position.X, (int)this.Position.Y - movimientoArmar, texturasArma[frameActual].Width, texturasArma[frameActual].Height), null,Color.White, 0f, new Vector2(texturasArma[frameActual].Width / 2, texturasArma[frameActual].Height / 2), SpriteEffects.None, 1);
        }
    }
}
