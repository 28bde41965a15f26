/*
 * Ties a physics box to a billboard sprite so that the sprite follows the box. The constructor
 * builds the sprite hidden, then builds a box body with continuous collision detection.
 * GetRigidBody exposes that body to the caller. Visible and NoVisible show and hide the sprite.
 * Update copies the body's current position and orientation onto the sprite each frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using DigitalRune.Geometry;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using DigitalRune.Geometry.Shapes;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects;
using SynapseGaming.LightingSystem.Rendering;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Physics.Specialized;
using DigitalRune.Physics;

namespace _meldaLor
{
    public class parteExplosionZombi
    {
        private Shape _shapeTrozo;
        private RigidBody _rigidBodyTrozo;
        private AnimacionBillboard _animacionTrozo;

        public RigidBody GetRigidBody
        {
            get { return _rigidBodyTrozo; }
        }

        public parteExplosionZombi(GraphicsDevice device, SpriteBatch spriteBatch, int identificacion, Vector3 posicionInicio,Vector3 escala, SceneInterface sceneInterface, BillboardResource resource, Effect effect, Texture2D textura)
        {
            // The box is 0.6 on each side, the same size given to the billboard below, so the
            // sprite matches the collision box.
            _shapeTrozo = new BoxShape(0.6f, 0.6f, 0.6f);
            // The sprite is created at posicionInicio but starts hidden. It stays hidden until
            // Visible is called.
            _animacionTrozo = new AnimacionBillboard(250, sceneInterface, device, resource, effect, textura,
                spriteBatch, posicionInicio, new Vector3(0.6f, 0.6f, 0.6f));
            _animacionTrozo.Visible = false;

            // The body starts at the origin, not at posicionInicio. Its position only reaches the
            // sprite through Update.
            _rigidBodyTrozo = new RigidBody(_shapeTrozo)
            {
                Pose = new DigitalRune.Geometry.Pose(new Vector3F(0, 0, 0)),
                CcdEnabled = true,
                Name = "TrozoZombi",
            };

            // The group number puts this body's collision object into collision group 4.
            _rigidBodyTrozo.CollisionObject.CollisionGroup = 4;
        }

        public void Visible()
        {
            _animacionTrozo.Visible = true;
        }

        public void NoVisible()
        {
            _animacionTrozo.Visible = false;
        }

        public void Update(ISceneState sceneState, GameTime gameTime)
        {
            // Column 0 of the body's orientation is its local X axis, so passing it as the right
            // vector makes the sprite turn with the box.
            Vector3 right = _rigidBodyTrozo.Pose.Orientation.GetColumn(0).ToXna();

            // Update reads the body's pose at the moment it is called, so the sprite shows
            // wherever the body is at that point.
            _animacionTrozo.Update(sceneState, gameTime, _rigidBodyTrozo.Pose.Position.ToXna(), right);
        }
    }
}
