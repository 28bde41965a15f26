// Stand-in for SunBurn's SynapseGaming.LightingSystem.Core: the core system, the scene (object manager) and the
// per-frame scene state. Nothing is rendered; the scene only keeps what is submitted to it.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using SynapseGaming.LightingSystem.Rendering;

namespace SynapseGaming.LightingSystem.Core
{
    public enum UpdateType { Dynamic }

    public enum ObjectVisibility { None, Rendered }

    /// <summary>Nothing to set up or release: no renderer stands behind it.</summary>
    public class SunBurnCoreSystem
    {
        public SunBurnCoreSystem(IServiceProvider services, ContentManager content) { }

        public void Unload() { }
    }

    /// <summary>Keeps the objects submitted to the scene; an object is held once however often it is submitted.</summary>
    public class ObjectManager
    {
        readonly List<SceneObject> objetos = new List<SceneObject>();

        public void Submit(SceneObject obj)
        {
            if (!objetos.Contains(obj))
                objetos.Add(obj);
        }

        public bool Remove(SceneObject obj) { return objetos.Remove(obj); }

        public void Clear() { objetos.Clear(); }
    }

    public class SceneInterface
    {
        public SceneInterface() { ObjectManager = new ObjectManager(); }

        public ObjectManager ObjectManager { get; private set; }

        public void Unload() { ObjectManager.Clear(); }
    }

    public interface ISceneState
    {
        Matrix ViewToWorld { get; }
    }

    /// <summary>The camera of the frame: BeginFrameRendering takes its view, so ViewToWorld is the camera's world matrix.</summary>
    public class SceneState : ISceneState
    {
        public SceneState() { ViewToWorld = Matrix.Identity; }

        public Matrix ViewToWorld { get; private set; }

        public void BeginFrameRendering(Matrix view, Matrix projection, GameTime gameTime) { ViewToWorld = Matrix.Invert(view); }

        public void EndFrameRendering() { }
    }
}
