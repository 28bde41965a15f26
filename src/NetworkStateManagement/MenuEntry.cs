#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
// Se hace referencia a la clase _meldaLor
using _meldaLor;
#endregion

namespace NetworkStateManagement
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that will be raised
    /// when the menu entry is selected.
    /// </summary>
    class MenuEntry
    {

        #region Propiedades

        /// <summary>
        /// Text del menu
        /// </summary>
        string text;

        /// <summary>
        /// Fade de la seleccion
        /// </summary>
        float selectionFade;


        Vector2 position;

        Color color;

        Vector2 origin;
        /// <summary>
        /// Fijar texto de seleccion
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }


        /// <summary>
        /// Fijar posicion en el menu
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Draw overwrites color on every call, so a value set here does not last past the next
        /// Draw.
        /// </summary>
        public Color GetColor
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// Draw recomputes origin on every call, so a value set here is replaced.
        /// </summary>
        public Vector2 Origin
        {
            get { return origin; }
            set { origin = value; }
        }


        public event EventHandler<PlayerIndexEventArgs> Selected;
        #endregion
        /// <summary>
        /// Methodo llamado cuando el MenuEntry es seleccionado por el jugador.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            // Does nothing when no handler is attached.
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        
        public MenuEntry(string text)
        {
            this.text = text;
        }


        /// <summary>
        /// Actualiza los menus.
        /// </summary>
        public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            // como se actualice el menu es un tiempo de cambio ver cuanto tiempo tarda en introducir el siguiente texto.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            // si esta seleccionado que incremente a 1, en otro caso que baje a tiempo 0.
            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }


        /// <summary>
        /// Dibujar los menus.
        /// </summary>
        public virtual void Draw(MenuScreen screen, bool isSelected, GameTime gameTime)
        {

            // Selected entries are yellow and the rest white. Multiplying by TransitionAlpha then
            // scales all four channels, e.g. 0.5 turns white into about half-intensity,
            // half-transparent.
            if (isSelected == true)
            {
                this.color = Color.Yellow;
            }
            else
            {
                this.color = Color.White;
            }


            // Modifica la tranparencia en el desvanecimiento.
            color *= screen.TransitionAlpha;

            // Pinta el texto
            ScreenManager screenManager = screen.ScreenManager;
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            SpriteFont font = screenManager.Font;

            

            // LineSpacing / 2 is integer division done before the cast, e.g. 25 gives 12. This
            // makes Position the left edge and vertical middle of the line.
            origin = new Vector2(0, 
                                (float)(font.LineSpacing / 2));
 

            spriteBatch.DrawString(font, this.text, this.position, this.color, 0,
                                   this.origin, 1, SpriteEffects.None, 0);


        
        }


        //Obtiene la altura de esta entrada en pixeles.
        public virtual int GetHeight(MenuScreen screen)
        {
            // Always a single line's spacing, whatever the text holds.
            return screen.ScreenManager.Font.LineSpacing;
        }

        public virtual int GetWidth(MenuScreen screen)
        {
            // The measured width is truncated, e.g. 87.6 gives 87.
            return (int)screen.ScreenManager.Font.MeasureString(this.Text).X;
        }

    }
}
