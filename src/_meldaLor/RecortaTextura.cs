using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _meldaLor
{
    /// <summary>
    /// Recorta un frame de una hoja de sprites en un render target propio de 64x64. Cada billboard
    /// tiene el suyo y lo reutiliza en cada frame.
    /// </summary>
    public class RecortaTextura
    {
        GraphicsDevice _device;
        SpriteBatch _spriteBatch;
        RenderTarget2D _renderTarget;
        static RenderTargetBinding[] _anteriores = new RenderTargetBinding[4];

        public void IniciaRenderTexture(GraphicsDevice device, SpriteBatch spriteBatch, Texture2D tex)
        {
            _device = device;
            _spriteBatch = spriteBatch;
            _renderTarget = new RenderTarget2D(device, 64, 64, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
        }

        // x es el desplazamiento horizontal en la hoja e y el vertical.
        public Texture2D RecortaFrame(Texture2D tex, int w, int h, int x, int y)
        {
            int anteriores = _device.RenderTargetCount;
            if (anteriores > 0)
                _device.GetRenderTargets(_anteriores);
            _device.SetRenderTarget(_renderTarget);
            _device.Clear(Color.Transparent);
            _spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Opaque, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullNone);
            _spriteBatch.Draw(tex, new Rectangle(0, 0, _renderTarget.Width, _renderTarget.Height), new Rectangle(x, y, w, h), Color.White);
            _spriteBatch.End();
            _device.SetRenderTarget(anteriores > 0 ? _anteriores[0].RenderTarget as RenderTarget2D : null);
            return _renderTarget;
        }
    }
}
