using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using NetworkStateManagement;

namespace _meldaLor
{
    /// <summary>
    /// El fundido k tendra el juego al cambiar de pantalla
    ///  </summary>
    public class FundidoMascara
    {
        #region Public Properties

        /// <summary>
        /// True from the start of a fade until it has faded back to fully clear.
        /// </summary>
        public bool Active { get; private set; }

        private bool transicionOff;
        private float valorAlpha;
        #endregion
        //-------------------------------------------------------------
       
        private Texture2D texturaNegra;
        /// <summary>
        /// bool k indica que ha cambiado el estado alpha antes de hacer el fade o el fade in
        /// Indica el cambio de pantalla
        /// </summary>
        private bool cambioEstado;
        public bool CambioEstado
        {
            get { return cambioEstado; }
            set { cambioEstado = value; }
        }
        public FundidoMascara()
        {
           
        }
        public void load(ContentManager content)
        {
            texturaNegra = content.Load<Texture2D>("blank");
        }
       /// <summary>
        /// Hace el fundido
       /// </summary>
       /// <param name="spriteBatch"> </param>
        /// <param name="gametime"> </param>
        public void drawFundido(SpriteBatch spriteBatch, GameTime gametime)
        {
            if (transicionOff==false)
            {
                Active = true; 
                // 0.002 per millisecond gives 500 ms from clear to black, then 500 ms back.
                valorAlpha += 0.002f * (float)gametime.ElapsedGameTime.TotalMilliseconds;

                if (valorAlpha>1)
                {
                    valorAlpha = 1;
                    transicionOff = true;
                    // Raised once, at full black; the caller should swap screens here and clear
                    // the flag.
                    cambioEstado = true;
                }

            }
            else
            {
                // A long frame can drive alpha below zero, so it is clamped below.
                valorAlpha -= 0.002f * (float)gametime.ElapsedGameTime.TotalMilliseconds;

                if (valorAlpha<0)
                {
                    valorAlpha = 0;
                    transicionOff = false;
                    Active = false;
                    
                }

            }
          if (Active==true)
          {
            // Only a 4x4 corner of the blank texture is stretched over the whole screen and tinted
            // black with the current alpha.
            spriteBatch.Draw(texturaNegra, new Rectangle(0, 0, 1280, 720), new Rectangle(0,0,4,4), Color.Black * valorAlpha);
          }

        }

    }
}
