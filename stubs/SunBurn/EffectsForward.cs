// Stand-in for SunBurn's SynapseGaming.LightingSystem.Effects.Forward: the forward lighting material and the
// content reader that placeholder material .xnb files name (they carry no payload after the reader index).
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SynapseGaming.LightingSystem.Effects.Forward
{
    public class LightingEffect : BaseMaterialEffect
    {
        public LightingEffect(GraphicsDevice device) : base(device) { }
    }

    public class LightingEffectReader : ContentTypeReader<LightingEffect>
    {
        protected override LightingEffect Read(ContentReader input, LightingEffect existingInstance)
        {
            var servicio = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            return new LightingEffect(servicio.GraphicsDevice);
        }
    }
}
