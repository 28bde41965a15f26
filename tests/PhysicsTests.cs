/*
 * Tests for the player's physics inside a DigitalRune `Simulation` built here without the gameplay
 * screen: a floor, gravity and damping. `ConServicio` runs each test body on the harness thread
 * with a particle service, a content manager and the game statics the player code reads. The
 * walking test steps `Player.Update` and `Simulation.Update` in turn at a fixed 1/60 s step. The
 * shooting test fires through `Dispara`, which feeds keyboard states to `Input` around a single
 * `Player.Update`.
 */
using System;
using _meldaLor;
using DigitalRune.Geometry;
using DigitalRune.Geometry.Shapes;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Particles;
using DigitalRune.Physics;
using DigitalRune.Physics.ForceEffects;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;
using Xunit;

namespace ZSurvivals.Tests
{
    [Collection("Game")]
    public class PhysicsTests
    {
        readonly GameHarness h;
        /// <summary>
        /// A fixed 1/60 s frame, so each update covers the same time regardless of real timing.
        /// </summary>
        static readonly GameTime paso = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));

        public PhysicsTests(GameHarness h)
        {
            this.h = h;
        }

        // The world the gameplay screen builds: gravity, damping and a static floor whose top is at y = 0.
        static Simulation Nivel()
        {
            var simulation = new Simulation();
            simulation.ForceEffects.Add(new Gravity());
            simulation.ForceEffects.Add(new Damping());
            // A box of height 1 centred at y = -0.5 spans y from -1 to 0.
            Caja(simulation, new Vector3F(0, -0.5f, 0), new Vector3F(100, 1, 100), "Suelo");
            return simulation;
        }

        static void Caja(Simulation simulation, Vector3F centro, Vector3F tamaño, string nombre)
        {
            // Static bodies are not moved by gravity or by collisions, so obstacles added this way
            // stay where they are placed.
            simulation.RigidBodies.Add(new RigidBody(new BoxShape(tamaño.X, tamaño.Y, tamaño.Z))
            {
                MotionType = MotionType.Static,
                Pose = new Pose(centro),
                Name = nombre,
            });
        }

        // Runs f with a particle service in Game.Services (the particle classes fetch it in LoadContent).
        void ConServicio(Action<ContentManager> f)
        {
            h.Do(() =>
            {
                // `propio` records whether this call added the service, so it only removes a
                // service it added and leaves one registered elsewhere in place.
                bool propio = h.Game.Services.GetService(typeof(IParticleSystemService)) == null;
                if (propio)
                    h.Game.Services.AddService(typeof(IParticleSystemService), new ParticleSystemManager());
                var content = new ContentManager(h.Game.Services, "Content");
                ZSurvivalsGame.LoadSonidoJuego();
                // Sets the per-second movement factor to match the 1/60 s step in `paso`.
                ZSurvivalsGame.movimientoPorSegundo = 1 / 60f;
                ZSurvivalsGame.posicionInicioJugador = new Vector3(0, 1.8f, 0);
                Player.ActivoMenuCompra = false;
                try
                {
                    f(content);
                }
                finally
                {
                    // Releases every held key even when `f` throws, so keys held in one test do
                    // not carry into the next.
                    h.Hold();
                    content.Unload();
                    if (propio)
                        h.Game.Services.RemoveService(typeof(IParticleSystemService));
                }
            });
        }

        static Pose Camara(Player player)
        {
            // Puts the eye 1.8 units above the player's position, with the player's own
            // orientation.
            return new Pose(player.Pose.Position + new Vector3F(0, 1.8f, 0), player.Pose.Orientation);
        }

        // One press of the trigger (Space) and one Player.Update with the given camera pose.
        static void Dispara(Player player, Pose camara)
        {
            // Both weapon flags are set before every shot, so the second `Dispara` call in a test
            // starts from the same weapon state as the first.
            player.armaJugador.proximoDisparo = true;
            player.armaJugador.animacionActiva = false;
            // An empty state is read before the Space state and again after the update, so Space
            // shows as newly pressed for just this one update and released afterwards.
            Input.Lee(new GamePadState(), new KeyboardState());
            Input.Lee(new GamePadState(), new KeyboardState(Keys.Space));
            player.Update(paso, camara, ZSurvivalsGame.soundBank);
            Input.Lee(new GamePadState(), new KeyboardState());
        }

        // A ladder or the floor in the line of fire stops the shot ray before the zombie.
        [Fact]
        public void ShotAlongTheCameraIsStoppedByALadderOrTheFloor()
        {
            ConServicio(content =>
            {
                Simulation simulation = Nivel();
                var player = new Player();
                player.Initialize(simulation);
                player.loadContent(h.Game, h.GraphicsDevice, content);
                WeaponColt.Load(content, ZSurvivalsGame.soundBank);
                var colt = new WeaponColt();
                colt.Inicializa();
                colt.Balas = 10;
                player.armaJugador = colt;

                var resource = new BillboardResource(h.GraphicsDevice);
                var spriteBatch = new SpriteBatch(h.GraphicsDevice);
                var escena = new SceneInterface();
                var manager = new ManagerZombis();
                Vector3 espera = new Vector3(0, 1, 100);
                manager.LoadContent(h.Game, content, h.GraphicsDevice, spriteBatch, simulation, 1, espera, new Vector3(2.4f, 3.5f, 0.1f), escena, resource);
                manager.LoadParticulas(h.Game, content, simulation, h.GraphicsDevice, spriteBatch, 1, espera, new Vector3(0.5f, 0.5f, 0.5f), escena, resource);
                // Only one zombie is prepared, so `zombis[0]` is the one in play.
                manager.PreparaNuevoZombi(0, new Vector3(0, 0, -8), new Vector3(0, 0, -4), new Vector3(0, 0, -2), 1, 1000);
                Zombi zombi = manager.zombis[0];
                zombi.CharacterController.Height = 3.1f;   // grown out of the ground

                // A negative rotation about X tips the forward direction (-Z) downward, so this
                // ray meets the floor a short way in front of the player.
                Pose alSuelo = new Pose(Camara(player).Position, Matrix33F.CreateRotationX(-0.6f));
                Dispara(player, alSuelo);
                Assert.Null(player.GetObjectColisionDisparo);

                // A thin box at z = -4, 4 units tall, standing across the straight-ahead ray from
                // the eye at y = 1.8.
                Caja(simulation, new Vector3F(0, 2, -4), new Vector3F(1.2f, 4, 0.2f), "Ladder");
                Dispara(player, Camara(player));
                Assert.Null(player.GetObjectColisionDisparo);
                spriteBatch.Dispose();
            });
        }

        // The player's capsule stands on the floor, walks forward while W is held and stops when it is released.
        [Fact]
        public void PlayerStandsOnTheFloorAndWalksWithTheKeys()
        {
            ConServicio(content =>
            {
                Simulation simulation = Nivel();
                var player = new Player();
                player.Initialize(simulation);
                player.loadContent(h.Game, h.GraphicsDevice, content);
                Input.Lee(new GamePadState(), new KeyboardState());

                // Thirty steps with no keys let the capsule settle onto the floor before anything
                // is measured.
                for (int i = 0; i < 30; i++)
                {
                    player.Update(paso, Camara(player), ZSurvivalsGame.soundBank);
                    simulation.Update(paso.ElapsedGameTime);
                }
                // The last argument of these float asserts is the number of decimal places
                // compared: 1 for height, 3 for drift.
                Assert.Equal(0f, player.CharacterController.Position.Y, 1);
                Assert.Equal(0f, player.CharacterController.Position.Z, 3);

                h.Hold(Keys.W);
                for (int i = 0; i < 60; i++)
                {
                    player.Update(paso, Camara(player), ZSurvivalsGame.soundBank);
                    simulation.Update(paso.ElapsedGameTime);
                }
                // One second at 8 units a second along -Z, still on the floor.
                Assert.Equal(-8f, player.CharacterController.Position.Z, 0);
                Assert.Equal(0f, player.CharacterController.Position.Y, 1);

                // Calling `Hold` with no keys releases W.
                h.Hold();
                for (int i = 0; i < 60; i++)
                {
                    player.Update(paso, Camara(player), ZSurvivalsGame.soundBank);
                    simulation.Update(paso.ElapsedGameTime);
                }
                // After a second with no input, one more update must leave Z unchanged to three
                // places, showing that the player has stopped and is not still sliding.
                float parado = player.CharacterController.Position.Z;
                player.Update(paso, Camara(player), ZSurvivalsGame.soundBank);
                Assert.Equal(parado, player.CharacterController.Position.Z, 3);
            });
        }
    }
}
