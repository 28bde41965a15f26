/*
 * A splash screen that fills the viewport with one image. Once SplashScreenGameComponent reports
 * its display complete, it counts elapsed seconds; after more than three seconds it removes itself
 * and adds a PressStart screen. The timer does not advance before that flag is set, so the wait
 * starts only after that display finishes.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using SynapseGaming.LightingSystem.Rendering;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using System;


using NetworkStateManagement;
namespace _meldaLor
{
    class PantallaValteTix :GameScreen
    {
        ContentManager content;
        Texture2D backgroundTexture;
        float tiempo=0;
        TimeSpan timeAlpha = TimeSpan.FromSeconds(0.5);
        TimeSpan espera = new TimeSpan(0,0,3);

        public PantallaValteTix()
        {
            
        }

        public override void LoadContent()
        {
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            backgroundTexture = content.Load<Texture2D>("menus/MelroRa");
            
        }

        public override void UnloadContent()
        {
            backgroundTexture = null;
            content.Unload();
            base.UnloadContent();
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {

            
            if (SplashScreenGameComponent.DisplayComplete)
            {
                tiempo += (float)gameTime.ElapsedGameTime.TotalSeconds;
            }

            // espera.Seconds is 3, so the switch happens on the first frame where tiempo exceeds
            // 3.0; tiempo is reset to 0 first.
            if(tiempo>espera.Seconds)
            {
                tiempo=0;
                quitaPantalla();
            }

            // Passes false for coveredByOtherScreen, so the base always treats this screen as
            // uncovered.
            base.Update(gameTime, otherScreenHasFocus,false);
        }

        public void quitaPantalla()
        {
            ScreenManager.RemoveScreen(this);
            ScreenManager.AddScreen(new PressStart(),null); 
        }


        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle pantalla = new Rectangle(0, 0, viewport.Width, viewport.Height);

            spriteBatch.Begin();
            spriteBatch.Draw(backgroundTexture, pantalla,new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.End();
        }
    }
}
