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
using SynapseGaming.LightingSystem.Effects.Forward;
using Xunit;

namespace ZSurvivals.Tests
{
    [Collection("Game")]
    public class PhysicsTests
    {
        readonly GameHarness h;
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
            Caja(simulation, new Vector3F(0, -0.5f, 0), new Vector3F(100, 1, 100), "Suelo");
            return simulation;
        }

        static void Caja(Simulation simulation, Vector3F centro, Vector3F tamaño, string nombre)
        {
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
                bool propio = h.Game.Services.GetService(typeof(IParticleSystemService)) == null;
                if (propio)
                    h.Game.Services.AddService(typeof(IParticleSystemService), new ParticleSystemManager());
                var content = new ContentManager(h.Game.Services, "Content");
                ZSurvivalsGame.LoadSonidoJuego();
                ZSurvivalsGame.movimientoPorSegundo = 1 / 60f;
                ZSurvivalsGame.posicionInicioJugador = new Vector3(0, 1.8f, 0);
                Player.ActivoMenuCompra = false;
                try
                {
                    f(content);
                }
                finally
                {
                    h.Hold();
                    content.Unload();
                    if (propio)
                        h.Game.Services.RemoveService(typeof(IParticleSystemService));
                }
            });
        }

        static Pose Camara(Player player)
        {
            return new Pose(player.Pose.Position + new Vector3F(0, 1.8f, 0), player.Pose.Orientation);
        }

        // One press of the trigger (Space) and one Player.Update with the given camera pose.
        static void Dispara(Player player, Pose camara)
        {
            player.armaJugador.proximoDisparo = true;
            player.armaJugador.animacionActiva = false;
            Input.Lee(new GamePadState(), new KeyboardState());
            Input.Lee(new GamePadState(), new KeyboardState(Keys.Space));
            player.Update(paso, camara, ZSurvivalsGame.soundBank);
            Input.Lee(new GamePadState(), new KeyboardState());
        }

        // The shot ray from the camera finds the zombie's capsule and its local hit height, which
        // ManagerZombis scores; a ladder or the floor in the line of fire stops it.
        [Fact]
        public void ShotAlongTheCameraHitsTheZombieUnlessALadderOrTheFloorIsInFront()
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
                manager.PreparaNuevoZombi(0, new Vector3(0, 0, -8), new Vector3(0, 0, -4), new Vector3(0, 0, -2), 1, 1000);
                Zombi zombi = manager.zombis[0];
                zombi.CharacterController.Height = 3.1f;   // grown out of the ground

                Dispara(player, Camara(player));
                Assert.Same(zombi.CharacterController.Body.CollisionObject, player.GetObjectColisionDisparo);
                // Eye at 1.8 above the floor, capsule centre at 0.1 + 3.1 / 2: a body shot.
                Assert.Equal(1.8f - 1.65f, player.GetLocalPosicionColisionDisparo.Y, 2);
                Assert.Equal(-8 + 0.4f, player.GetPoscionColision.Z, 1);
                int puntos = DatoGeneralesStaticos.scoreJugador;
                manager.ImpactoZombi(player.GetObjectColisionDisparo, colt, Camara(player).Position, player.GetPoscionColision, player.GetLocalPosicionColisionDisparo);
                // A zombie still coming out of the ground counts every hit as a head shot.
                Assert.Equal(puntos + 50, DatoGeneralesStaticos.scoreJugador);

                player.GetObjectColisionDisparo = null;
                Pose alSuelo = new Pose(Camara(player).Position, Matrix33F.CreateRotationX(-0.6f));
                Dispara(player, alSuelo);
                Assert.Null(player.GetObjectColisionDisparo);

                Caja(simulation, new Vector3F(0, 2, -4), new Vector3F(1.2f, 4, 0.2f), "Ladder");
                Dispara(player, Camara(player));
                Assert.Null(player.GetObjectColisionDisparo);
                spriteBatch.Dispose();
            });
        }

        // A thrown grenade flies under the simulation's gravity, lands on the floor and stays there.
        [Fact]
        public void ThrownGrenadeFallsUnderGravityAndComesToRestOnTheFloor()
        {
            ConServicio(content =>
            {
                Simulation simulation = Nivel();
                var granada = new Granada(h.GraphicsDevice, new SpriteBatch(h.GraphicsDevice), simulation, 200, new Vector3(0, 1, 100),
                                          new Vector3(0.35f, 0.35f, 0.35f), new SceneInterface(), new BillboardResource(h.GraphicsDevice),
                                          content.Load<LightingEffect>("MaterialGranada"), content.Load<Texture2D>("Granada"));
                granada.LanzaGranada(new Vector3F(0, 0, -1), Vector3F.Zero, 10, ZSurvivalsGame.soundBank);
                Assert.True(granada.GetActiva);
                Assert.Equal(2.8f, granada.GetPosition.Y, 3);

                for (int i = 0; i < 30; i++)
                    simulation.Update(TimeSpan.FromSeconds(1 / 60.0));
                // Half a second of free flight: 10 forward, 9.81 * 0.5^2 / 2 down (stepped at 1/60 s).
                Assert.Equal(2.8 - 9.81 * 0.125, granada.GetPosition.Y, 0.06);
                Assert.Equal(-5.0, granada.GetPosition.Z, 0.05);

                for (int i = 0; i < 120; i++)
                    simulation.Update(TimeSpan.FromSeconds(1 / 60.0));
                Vector3F reposo = granada.GetPosition;
                for (int i = 0; i < 30; i++)
                    simulation.Update(TimeSpan.FromSeconds(1 / 60.0));
                Assert.Equal(0.25f, reposo.Y, 1);
                Assert.True((granada.GetPosition - reposo).Length < 0.02f);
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

                for (int i = 0; i < 30; i++)
                {
                    player.Update(paso, Camara(player), ZSurvivalsGame.soundBank);
                    simulation.Update(paso.ElapsedGameTime);
                }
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

                h.Hold();
                for (int i = 0; i < 60; i++)
                {
                    player.Update(paso, Camara(player), ZSurvivalsGame.soundBank);
                    simulation.Update(paso.ElapsedGameTime);
                }
                float parado = player.CharacterController.Position.Z;
                player.Update(paso, Camara(player), ZSurvivalsGame.soundBank);
                Assert.Equal(parado, player.CharacterController.Position.Z, 3);
            });
        }
    }
}
