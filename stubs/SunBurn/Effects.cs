// Stand-in for SunBurn's SynapseGaming.LightingSystem.Effects: the material base class. MonoGame's Effect needs
// real bytecode, so each material is a clone of a BasicEffect made on the device; its values are only kept.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SynapseGaming.LightingSystem.Effects
{
    public class BaseMaterialEffect : Effect
    {
        static BasicEffect plantilla;

        protected BaseMaterialEffect(GraphicsDevice device) : base(Plantilla(device)) { }

        static Effect Plantilla(GraphicsDevice device)
        {
            if (plantilla == null || plantilla.IsDisposed || plantilla.GraphicsDevice != device)
                plantilla = new BasicEffect(device);
            return plantilla;
        }

        public Texture2D DiffuseMapTexture { get; set; }
        public Vector3 EmissiveColor { get; set; }
    }
}
