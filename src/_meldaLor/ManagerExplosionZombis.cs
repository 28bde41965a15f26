/*
 * Keeps a fixed pool of ten ExplosionZombi objects that are built once and then reused. The
 * constructor creates all ten with the same shared effects, textures and scene interface, and
 * loadContent must then be called once to load each of them. AñadeExplosion hands a new explosion
 * to the next slot in round-robin order. Update advances only the slots whose _activa flag is set.
 */
namespace _meldaLor
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Storage;

    using DigitalRune.Physics;
    using DigitalRune.Physics.Specialized;
    using DigitalRune.Particles;
    using DigitalRune.Mathematics;

    using SynapseGaming.LightingSystem.Core;
    using SynapseGaming.LightingSystem.Effects;
    using SynapseGaming.LightingSystem.Rendering;

    using DigitalRune.Mathematics.Algebra;
    using NetworkStateManagement;
    using DigitalRune.Geometry;

    public class ManagerExplosionZombis
    {
        /// <summary>
        /// Next pool slot to receive an explosion; it cycles 0 to 9 and then wraps back to 0.
        /// </summary>
        int indexExplosion;

        ExplosionZombi[] explosionZombi;
        public ManagerExplosionZombis(
            Simulation simuGame,
            GraphicsDevice device,
            SpriteBatch spriteBatch,
            int identificacion,
            Vector3 posicionInicio,
            Vector3 escala,
            SceneInterface sceneInterface,
            BillboardResource resource,
            Effect effect,
            Effect effect2,
            Effect effect3,
            Effect effect4,
            Texture2D textura,
            Texture2D textura2,
            Texture2D textura3,
            Texture2D textura4)
        {


            explosionZombi = new ExplosionZombi[10]; 

            for (int i=0;i<10;i++)
            {
                // Every entry is given the id 1, the fixed scale (2.4, 3.5, 0.1) and the same
                // start position and resources.
                explosionZombi[i] = new ExplosionZombi(simuGame, device, spriteBatch, 1, 
                posicionInicio, new Vector3(2.4f, 3.5f, 0.1f), sceneInterface, resource, effect, effect2, effect3, effect4,
               textura,textura2,textura3,textura4);
            }

        }
       
        public void loadContent(Game game, GraphicsDevice device, ContentManager content)
        {
            for (int i = 0; i < 10; i++)
            {
                explosionZombi[i].loadContent(game, device, content);
            }

        }       

        public void AñadeExplosion(Vector3F posicion, QuaternionF orientacion)
        {
            // If the next slot is still active, the request is dropped and the index does not
            // move. While that slot stays busy, new explosions are skipped even if other slots are
            // free.
            if (!explosionZombi[indexExplosion]._activa) {
                explosionZombi[indexExplosion].añadeNuevaExplosion(posicion, orientacion);
                indexExplosion++;
                // Wraps after slot 9 so the ten slots are reused in order.
                if(indexExplosion>9)
                    indexExplosion = 0;
            }

        }

        public void Update(ISceneState sceneState, GameTime gameTime)
        {
            for (int i = 0; i < 10; i++)
            {
                // Inactive slots are skipped, so a finished explosion costs nothing until it is
                // reused.
                if (explosionZombi[i]._activa) { 
                explosionZombi[i].Update(sceneState, gameTime);
                }

            }         

        }


    }
	}
