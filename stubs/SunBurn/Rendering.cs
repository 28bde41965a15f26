// Stand-in for SunBurn's SynapseGaming.LightingSystem.Rendering: the splash component and the scene object
// (one renderable mesh that keeps the effect it was built with). Nothing is drawn.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Lights;

namespace SynapseGaming.LightingSystem.Rendering
{
    /// <summary>The logo "shows" for DuracionSegundos of game time; then DisplayComplete turns true.</summary>
    public class SplashScreenGameComponent : GameComponent
    {
        public const double DuracionSegundos = 1.0;

        double mostrado;

        public static bool DisplayComplete { get; private set; }

        public SplashScreenGameComponent(Game game) : base(game) { }

        public override void Update(GameTime gameTime)
        {
            if (!DisplayComplete)
            {
                mostrado += gameTime.ElapsedGameTime.TotalSeconds;
                DisplayComplete = mostrado >= DuracionSegundos;
            }
            base.Update(gameTime);
        }
    }

    public class RenderableMesh
    {
        public RenderableMesh(Effect effect) { Effect = effect; }

        public Effect Effect { get; private set; }
    }

    public class SceneObject
    {
        public SceneObject(string name, bool infiniteBounds, Effect effect, BoundingSphere meshSphere, BoundingBox meshBox,
                           Matrix meshToObject, IndexBuffer indexBuffer, VertexBuffer vertexBuffer, int indexStart,
                           PrimitiveType primitiveType, int primitiveCount, int vertexBase, int vertexRange,
                           int vertexStreamOffset)
        {
            Name = name;
            RenderableMeshes = new List<RenderableMesh> { new RenderableMesh(effect) };
        }

        public string Name { get; private set; }
        public List<RenderableMesh> RenderableMeshes { get; private set; }
        public UpdateType UpdateType { get; set; }
        public ObjectVisibility Visibility { get; set; }
        public StaticLightingType StaticLightingType { get; set; }
        public Matrix World { get; set; }
    }
}
