/*
 * Title screen that fades in a background and title and starts the menu music if it is not already
 * playing. It pulses a "press start" text. When a controller presses select, it records that pad
 * and its signed-in profile in DatoGeneralesStaticos, deciding gamertag and peer-to-peer
 * permission, then opens MainMenuScreen. The fade follows the screen transition alpha. The text
 * pulse runs only while the screen is active.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Audio;
using NetworkStateManagement;

namespace _meldaLor
{
    class PressStart : GameScreen
    {
       /// <summary>
       /// Static, so other code can hide the title. The constructor and a select press both set it
       /// back to true, and Draw shows the title only when it is true.
       /// </summary>
       static public bool pintaTitulo = true;

       ContentManager content;
       Texture2D backgroundTexture;
       Texture2D textureTitulo;

       /// <summary>
       /// With a 0.5 s base and speed 0.5, alpha changes by 1 per second. A 16.7 ms frame adds 16.7
       /// / 500 * 0.5 ≈ 0.017.
       /// </summary>
       TimeSpan timeAlpha = TimeSpan.FromSeconds(.5);
       float velocidadAlpha = .5f;
       float valorAlpha;

       PlayerIndex mandoJugador;

       /// <summary>
       /// Static, so the cue outlives this screen and a new PressStart does not restart music that
       /// is still playing.
       /// </summary>
       static public Cue musicStart;

       AudioCategory musicVolumen;

       public PressStart()
        {
            PressStart.pintaTitulo = true;
            valorAlpha = 0;

            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);
        }


       public override void LoadContent()
       {
           // Created once per instance. UnloadContent's Unload releases the two textures loaded
           // through it.
           if (content == null)
               content = new ContentManager(ScreenManager.Game.Services, "Content");


           backgroundTexture = content.Load<Texture2D>("menus/Fondo");
           textureTitulo = content.Load<Texture2D>("menus/titulo");

           // When the sound bank is not set, music is skipped entirely. The music category volume
           // is set only when the audio engine exists.
           if (ZSurvivalsGame.soundBank != null)
           {
               if (ZSurvivalsGame.engine != null)
               {
                   musicVolumen = ZSurvivalsGame.engine.GetCategory("Music");
                   musicVolumen.SetVolume(0.4f);
               }

               // A stopped cue is not replayed. A fresh cue is fetched from the sound bank
               // instead, since an XACT cue that has already played cannot be played again.
               if (musicStart != null)
               {
                   if (musicStart.IsPlaying != true)
                   {
                       musicStart = ZSurvivalsGame.soundBank.GetCue("musicStart");
                       musicStart.Play();
                   }
               }
               else
               {
                   musicStart = ZSurvivalsGame.soundBank.GetCue("musicStart");
                   musicStart.Play();
               }
           }

       }

       public override void UnloadContent()
       {
           backgroundTexture = null;
           textureTitulo = null;
           content.Unload();
       }

        public override void HandleInput(InputState input)
       {
           // The out argument receives the pad that actually pressed select. That pad, not
           // ControllingPlayer, is what gets stored and used for the new menu.
           if (input.IsMenuSelect(ControllingPlayer, out mandoJugador))
           {
               DatoGeneralesStaticos.mandoJugador = mandoJugador;
               PressStart.pintaTitulo = true;
               StarterGame.SelectStorage();


               // The indexer yields null when no profile is signed in on that pad, which leads to
               // the guest branch below.
               DatoGeneralesStaticos.signedJugador = Gamer.SignedInGamers[mandoJugador];
               //me guardo en es nombre del jugador para poder buscar los datos en el storage
               if (DatoGeneralesStaticos.signedJugador != null)
               {
                   if (DatoGeneralesStaticos.NombreGamertagJugador == "" || DatoGeneralesStaticos.NombreGamertagJugador != DatoGeneralesStaticos.signedJugador.Gamertag)
                       DatoGeneralesStaticos.NombreGamertagJugador = DatoGeneralesStaticos.signedJugador.Gamertag;

                   // Peer-to-peer play is allowed only when the profile is signed in to Live and
                   // its privileges permit online sessions.
                   if (DatoGeneralesStaticos.signedJugador.IsSignedInToLive && DatoGeneralesStaticos.signedJugador.Privileges.AllowOnlineSessions)
                       DatoGeneralesStaticos.GamerTagPermitidoP2P = true;
                   else
                       DatoGeneralesStaticos.GamerTagPermitidoP2P = false;
               }
               else
               {
                   // With no signed-in profile, the player is named "Guest" and peer-to-peer play
                   // is turned off.
                   DatoGeneralesStaticos.GamerTagPermitidoP2P = false;
                   DatoGeneralesStaticos.NombreGamertagJugador = "Guest";
               }
               // Go to the menu.
               ScreenManager.AddScreen(new MainMenuScreen(), mandoJugador);
           }

           base.HandleInput(input);
       }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passing false instead of coveredByOtherScreen stops the base class from treating
            // this screen as covered. It therefore does not transition off when MainMenuScreen is
            // added on top, and its background stays drawn.
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0,viewport.Width, viewport.Height);

            spriteBatch.Begin();

            // Tinting by TransitionAlpha in all three channels fades the image from and to black
            // during the 0.5 s transitions.
            spriteBatch.Draw(backgroundTexture, fullscreen,
                             new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            if (pintaTitulo)
                spriteBatch.Draw(textureTitulo, new Rectangle(0, 0, 1280, 241), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

            // The text and its alpha advance only while the screen is active, so the pulse freezes
            // once a menu takes focus.
            if (IsActive)
            {
                float aux = (float)(gameTime.ElapsedGameTime.TotalMilliseconds / timeAlpha.TotalMilliseconds);
                valorAlpha += aux * velocidadAlpha;
                // The pulse bounces by reversing direction once alpha leaves 0 to 1. It overshoots
                // by at most one frame's step, for example 1.01, before heading back.
                if (valorAlpha > 1 || valorAlpha < 0)
                    velocidadAlpha = -velocidadAlpha;

                Vector2 measurepress = ScreenManager.Font.MeasureString("press start");
                // Centred on x 640 of a 1280-wide layout.
                spriteBatch.DrawString(ScreenManager.Font, "press start", new Vector2(640 - measurepress.X / 2, 560), Color.White * valorAlpha);
            }

            spriteBatch.End();
        }
    }
}
