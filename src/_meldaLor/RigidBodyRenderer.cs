using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using DigitalRune.Collections;
using DigitalRune.Geometry.Collisions;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Physics;
using DigitalRune.Physics.Constraints;
using DigitalRune.Physics.Specialized;
using DigitalRune.Mathematics;

namespace _meldaLor
{
  /// <summary>
  /// Sample for rendering rigid bodies.
  /// </summary>
  public class RigidBodyRenderer
  {
    /// <summary>
    /// Applied only while _drawSolid is false; Draw resets the rasterizer to counter-clockwise
    /// culling at the end.
    /// </summary>
    private readonly RasterizerState _wireFrameRenderingState = new RasterizerState
    {
        FillMode = FillMode.WireFrame
    };

    /// <summary>
    /// Result = source × 0.5 + destination × (1 − 0.5), so each blended draw mixes the body's
    /// colour half and half with what is already on screen.
    /// </summary>
    private readonly BlendState _alphaBlendState = new BlendState
    {
      AlphaBlendFunction = BlendFunction.Add,
      ColorBlendFunction = BlendFunction.Add,
      AlphaSourceBlend = Blend.BlendFactor,
      ColorSourceBlend = Blend.BlendFactor,
      AlphaDestinationBlend = Blend.InverseBlendFactor,
      ColorDestinationBlend = Blend.InverseBlendFactor,
      BlendFactor = new Color(0.5f, 0.5f, 0.5f) // Sets the opacity of RigidBodies with CollisionObjectType = Trigger.
    };


    private GraphicsDevice _device;
    private BasicEffect _basicEffect;
    private Camera _camera;
    private Simulation _simulation;
    /// <summary>
    /// Wireframe is drawn while this is false, so rendering starts solid and each M press flips it.
    /// </summary>
    private  bool _drawSolid = true;

    /// <summary>
    /// Initializes a new instance of the <see cref="RigidBodyRenderer"/> class.
    /// </summary>
    /// <param name="simulacion">The simulacion.</param>
    /// <param name="camara">The camara.</param>
    /// <param name="device">The device.</param>
    public RigidBodyRenderer(Simulation simulacion, Camera camara, GraphicsDevice device)
    {
        _simulation = simulacion;
        _camera = camara;
        _device = device;
    }

    /// <summary>
    /// Called when graphics resources need to be loaded.
    /// </summary>
    public void LoadContent()
    {
      _basicEffect = new BasicEffect(_device);
      _basicEffect.EnableDefaultLighting();
      _basicEffect.PreferPerPixelLighting = true;
      _basicEffect.SpecularColor = new Vector3(0.2f, 0.1f, 0.1f);
      _basicEffect.SpecularPower = 20;
    }

    /// <summary>
    /// Updates the sample. Calculates the wireframe data for the rigid bodies.
    /// </summary>
    /// <param name="gameTime">The game time.</param>
    public void Update(GameTime gameTime)
    {
      // Check if geometric helper classes are set.
        foreach (var body in _simulation.RigidBodies)
        {
            // UserData doubles as the cache for a body's DrawableShape; bodies whose UserData
            // holds anything else are left alone.
            DrawableShape shape = body.UserData as DrawableShape;
            if(shape==null)
            {
                if(body.UserData==null)
                {
                    // Find another shape with the same shape and scale.
                    foreach (var body2 in _simulation.RigidBodies)
                    {
                        // Bodies with equal Shape and Scale share one DrawableShape, so its
                        // geometry is built once per such pair.
                        if (body2.Shape == body.Shape && body2.Scale == body.Scale && body2.UserData is DrawableShape)
                        {
                            shape = (DrawableShape)body2.UserData;
                            break;
                        }
                    }

                    // No shape yet. Create one.
                    if (shape == null)
                    {
                        shape = new DrawableShape();
                        shape.LoadContent(_device, body);
                    }

                    // Once set, the body is skipped on later frames, so this search runs only for
                    // bodies that have no shape yet.
                    body.UserData = shape;
                }
            }
        }

      // Toggle wireframe.
      if (Input.IsPressed(Keys.M))
        _drawSolid = !_drawSolid;
    }

    /// <summary>
    /// Called when the component/scene is drawn.
    /// </summary>
    /// <param name="gameTime">The game time.</param>
    public void Draw(GameTime gameTime)
    {
      _basicEffect.View = ZSurvivalsGame.Vista;
      _basicEffect.Projection = ZSurvivalsGame.Projecion;

      if (!_drawSolid)
        _device.RasterizerState = _wireFrameRenderingState;
      // Depth testing is set every frame so bodies occlude one another whatever state earlier
      // drawing left on the device.
      _device.DepthStencilState = DepthStencilState.Default;

      // Draw objects with CollisionObjectType != Trigger.
        foreach (var body in _simulation.RigidBodies)
        {
            DrawableShape shape = body.UserData as DrawableShape;
            if (shape != null && body.CollisionObject.Type != CollisionObjectType.Trigger)
            {
                Color color = Color.Gray;
                if (body.MotionType == MotionType.Static)
                {
                    color = Color.LightGray;
                }
                shape.Draw(_device, _basicEffect, body.Pose, color);
            }
        }

      // This second pass covers every body, triggers included, with the blend state above; triggers
      // appear only in this pass.
      _device.BlendState = _alphaBlendState;

      // Draw all objects blended, CollisionObjects with CollisionObjectType == Trigger in dark red.
        foreach (var body in _simulation.RigidBodies)
        {
            DrawableShape shape = body.UserData as DrawableShape;
            if (shape != null)
            {
                Color color = Color.Gray;
                if (body.CollisionObject.Type == CollisionObjectType.Trigger)
                {
                    color = Color.DarkRed;
                }
                shape.Draw(_device, _basicEffect, body.Pose, color);
            }
        }

      // Restore default states.
      _device.BlendState = BlendState.Opaque;
      _device.RasterizerState = RasterizerState.CullCounterClockwise;
    }
  }
}
