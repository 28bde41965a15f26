/*
 * Places one textured quad in the lighting system's scene and keeps its world matrix, texture and
 * visibility under the caller's control. The full constructor builds a SceneObject from the
 * buffers of a BillboardResource, gives it a starting world from scale and position, and submits
 * it to the scene's object manager. After that, each Update call rebuilds the world so the quad
 * turns toward the camera around a chosen axis. ActualizaTextura or IntroduceTextura swap the
 * diffuse map on the quad's first mesh. remueveObjeto and introduceObjeto take the same object out
 * of the manager and put it back, while SetVisible only switches rendering.
 */
using System.Collections.Generic;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Lights;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Effects;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace _meldaLor
{
    public class Billboard
    {
        /// <summary>
        /// Created only by the full constructor and used by every other method; it carries the
        /// quad's world, effect and visibility.
        /// </summary>
        SceneObject _SceneObject;

        /// <summary>
        /// Rebuilt on each Update from the quad and camera positions; it holds both rotation and
        /// translation.
        /// </summary>
        Matrix billboardtransform;

        Matrix scaletransform;

        /// <summary>
        /// Set up once per billboard and reused by ActualizaTextura for every frame crop.
        /// </summary>
        RecortaTextura recortaTextura;

        /// <summary>
        /// Kept so remueveObjeto and introduceObjeto can reach the same object manager the quad was
        /// first submitted to.
        /// </summary>
        SceneInterface interfaceScene;

        /// <summary>
        /// Only feeds the starting world in the full constructor; the Update methods place the quad
        /// from their posicion argument instead.
        /// </summary>
        Vector3 _Position = new Vector3();
        /// <summary>
        /// Both constructors overwrite this default; Update applies it before the billboard
        /// rotation, so the quad keeps its size as it turns.
        /// </summary>
        Vector3 _Scale = Vector3.One;


        public Billboard(int id,SpriteBatch spriteBatch,Texture2D tex,SceneInterface sceneinterface,GraphicsDevice device,BillboardResource resource, Effect effect,Vector3 position,Vector3 scale)
        {
            // Creamos el recortador de la textura
            recortaTextura = new RecortaTextura();
           
            // Given the device, sprite batch and texture here, before any ActualizaTextura call
            // asks it for a frame.
            recortaTextura.IniciaRenderTexture(device,spriteBatch,tex);

            this._Position = position;

            this._Scale = scale;

            // The name joins a fixed prefix with the id, e.g. id 7 gives "Zombi7". The identity
            // world is replaced a few lines below, and the bounding box is built from the
            // resource's sphere.
            _SceneObject = new SceneObject("Zombi" + id.ToString(),
                                          false,
                                          effect,
                                          resource.BoundingSphere,
                                          BoundingBox.CreateFromSphere(resource.BoundingSphere),
                                          Matrix.Identity,
                                          resource.IndexBuffer,
                                          resource.VertexBuffer,
                                          0,
                                          resource.PrimitiveType,
                                          resource.PrimitiveCount,
                                          resource.VertexBase,
                                          resource.VertexRange,
                                          resource.VertexStreamOffset);

                        // Dynamic because Update rewrites World while the game runs.
                        _SceneObject.UpdateType = UpdateType.Dynamic;
                        _SceneObject.Visibility = ObjectVisibility.Rendered;
                        // Left out of static lighting; the effect's emissive colour keeps the quad
                        // lit.
                        _SceneObject.StaticLightingType = StaticLightingType.NotLit;


            // Scale is applied before translation, so scale (2,2,2) at position (10,0,5) moves the
            // vertex (1,0,0) to (12,0,5).
            _SceneObject.World = Matrix.CreateScale(_Scale) * Matrix.CreateTranslation(_Position);


            // Agregamos el objeto quadrado de visualios del zombi en el mundo del 3d.
            sceneinterface.ObjectManager.Submit(_SceneObject);

            interfaceScene = sceneinterface;	
        }

        /// <summary>
        /// The object stays in this instance, so introduceObjeto can submit it again with its world
        /// and effect unchanged.
        /// </summary>
        public void remueveObjeto()
        {
            interfaceScene.ObjectManager.Remove(_SceneObject);
        }

        public void introduceObjeto()
        {
            interfaceScene.ObjectManager.Submit(_SceneObject);
        }


        // Contructor basico
        public Billboard(Vector3 position, Vector3 scale)
        {
		    // Only position and scale are stored; no scene object, cropper or scene interface is
		    // created.
		    this._Position = position;
		    this._Scale = scale;
        }

        // actualiza un quad de billboard
        public void Update(ISceneState scenestate, GameTime gametime, Vector3 posicion)
        {	
            
				// the screen's billboard orientation
				this.billboardtransform = Matrix.CreateConstrainedBillboard(posicion,scenestate.ViewToWorld.Translation, 
                                                                                            Vector3.Up, null, null);
				
                // calculate transform for scale
				this.scaletransform = Matrix.CreateScale(this._Scale);

				// set the billboard's final world transform
				this._SceneObject.World = this.scaletransform * this.billboardtransform; 

        }


        /// <summary>
        /// Overwrites the World set in the constructor, so the quad is placed at posicion
        /// and _Position has no further effect. The quad turns toward the camera position only
        /// around the axis (rotacion.X, 1, rotacion.Z).
        /// </summary>
        public void Update(ISceneState scenestate, GameTime gametime, Vector3 posicion,Vector3 rotacion)
        {

            // the screen's billboard orientation
            this.billboardtransform = Matrix.CreateConstrainedBillboard(posicion, scenestate.ViewToWorld.Translation,
                                                                                        new Vector3(rotacion.X,1f,rotacion.Z), null, null);

            // calculate transform for scale
            this.scaletransform = Matrix.CreateScale(this._Scale);

            // set the billboard's final world transform
            this._SceneObject.World = this.scaletransform * this.billboardtransform;

        }



        /// <summary>
        /// Crops a 64 by 64 cell, passing offsets of fila*64 and columna*64 (fila 2 and columna 1
        /// give 128 and 64). The first mesh's effect must be a BaseMaterialEffect, or the as-cast
        /// gives null and the assignment throws.
        /// </summary>
        public void ActualizaTextura(Texture2D textura,int fila,int columna)
        {
            (_SceneObject.RenderableMeshes[0].Effect as BaseMaterialEffect).DiffuseMapTexture =
                         recortaTextura.RecortaFrame(textura, 64, 64,fila*64,columna*64);
             (_SceneObject.RenderableMeshes[0].Effect as BaseMaterialEffect).EmissiveColor = new Vector3(0.25f,0.25f,0.25f);
            
        }


        /// <summary>
        /// Sets the whole texture with no cropping and the same 0.25 grey emissive colour as
        /// ActualizaTextura.
        /// </summary>
        public void IntroduceTextura(Texture2D textura)
        {
            (_SceneObject.RenderableMeshes[0].Effect as BaseMaterialEffect).DiffuseMapTexture = textura;
            (_SceneObject.RenderableMeshes[0].Effect as BaseMaterialEffect).EmissiveColor = new Vector3(0.25f, 0.25f, 0.25f);
            
        }

        /// <summary>
        /// Leaves the object in the manager; only its Visibility changes, unlike remueveObjeto.
        /// </summary>
        public void SetVisible(bool isVisible)
        {
            if(isVisible)
            {
                _SceneObject.Visibility = ObjectVisibility.Rendered;
            }
            else
            {
                _SceneObject.Visibility = ObjectVisibility.None;
            }
        }
    }
}
