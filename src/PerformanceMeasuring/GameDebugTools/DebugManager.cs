using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PerformanceMeasuring.GameDebugTools
{
    /// <summary>
    /// Shared sprite batch, debug font and white pixel that debug components fetch from
    /// Game.Services.
    /// </summary>
    public class DebugManager : DrawableGameComponent
    {
        private string debugFont;

        #region Properties
        public SpriteBatch SpriteBatch { get; private set; }
        public Texture2D WhiteTexture { get; private set; }
        public SpriteFont DebugFont { get; private set; }
        #endregion

        /// <summary>
        /// Registers itself under its own type. A second instance on the same Game throws, because
        /// the service container rejects duplicate types.
        /// </summary>
        public DebugManager(Game game, string debugFont)
            : base(game)
        {
            // Add this to the services so that any component can find it.
            Game.Services.AddService(typeof(DebugManager), this);

            this.debugFont = debugFont;

            // Set Visible and Enabled false so that the DebugManager does not participate
            // in Game.Update() and Game.Draw() calls.
            Enabled = false;
            Visible = false;
        }
        protected override void LoadContent()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);

            // debugFont is a content asset name, so DebugFont stays null until LoadContent has
            // run.
            DebugFont = Game.Content.Load<SpriteFont>(debugFont);

            // A 1×1 white pixel that SpriteBatch can stretch and tint to draw solid rectangles and
            // lines.
            WhiteTexture = new Texture2D(GraphicsDevice, 1, 1);
            Color[] whiteColorData = new Color[] { Color.White };
            WhiteTexture.SetData(whiteColorData);

            base.LoadContent();
        }
    }
}
