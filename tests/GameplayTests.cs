/*
 * Plays the game end to end through the shared GameHarness. A test starts a match with Partida,
 * places zombies with the Zombi helper, drives the keyboard or sets state inside h.Do, steps
 * frames, and then checks game objects and the static fields of DatoGeneralesStaticos. Game
 * objects are touched through h.Do so the work runs on the game thread. h.Until steps one frame at
 * a time up to a frame budget and returns false when the budget runs out, so its result is wrapped
 * in Assert.True. The one StarterGame and the statics live on between tests, so tests set the
 * values they rely on before acting.
 */
using System;
using System.Linq;
using System.Reflection;
using _meldaLor;
using DigitalRune.Mathematics.Algebra;
using DigitalRune.Geometry;
using DigitalRune.Particles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NetworkStateManagement;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Effects.Forward;
using SynapseGaming.LightingSystem.Rendering;
using Xunit;

namespace ZSurvivals.Tests
{
    [Collection("Game")]
    public class GameplayTests
    {
        /// <summary>
        /// The Y given to the player's and zombies' feet. The ladder test expects the platform
        /// between 3.5 and 3.8 above it, that is between -11.1 and -10.8.
        /// </summary>
        const float suelo = -14.6f;
        readonly GameHarness h;

        public GameplayTests(GameHarness harness) { h = harness; }

        /// <summary>A new game on the map, started as MapMenuSelect starts it, stepped until it plays.</summary>
        ZSurvivalsGame Partida(int mapa)
        {
            // Releases any keys still held by an earlier test, so nothing acts while the new match
            // loads.
            h.Hold();
            h.Do(() =>
            {
                DatoGeneralesStaticos.numeroMapa = mapa;
                // Resets the match state before loading, so absolute checks later in a test
                // (money, score, grenades) start from the reset values.
                MapMenuSelect.reiniciaPartida();
                LoadingScreen.Load(h.ScreenManager, true, PlayerIndex.One, new ZSurvivalsGame());
            });
            // Waits up to the default 600 frames for the game screen to be on top and fully
            // active, not still coming in behind the loading screen.
            Assert.True(h.Until(() => h.ScreenManager.GetScreens().LastOrDefault() is ZSurvivalsGame juego && juego.ScreenState == ScreenState.Active));
            ZSurvivalsGame partida = h.Top<ZSurvivalsGame>();
            // A large tiempoOleada keeps the first wave back so tests can place their own zombies;
            // tests that want a wave set it to 0.
            h.Do(() => partida.tiempoOleada = 1000);
            return partida;
        }

        /// <summary>A zombie of slot id standing full height at (x, z), still coming out of the ground.</summary>
        Zombi Zombi(ZSurvivalsGame juego, int id, float x, float z, int dureza)
        {
            return h.Do(() =>
            {
                // The same point is passed as all three positions. The zombie takes slot id, and a
                // slot already in use is taken over.
                juego.manager.PreparaNuevoZombi(id, new Vector3(x, suelo, z), new Vector3(x, suelo, z), new Vector3(x, suelo, z), 1, dureza);
                // Set after PreparaNuevoZombi so the height it gives is overwritten.
                juego.manager.zombis[id].CharacterController.Height = 3.1f;
                return juego.manager.zombis[id];
            });
        }

        [Fact]
        public void StartGameChoosesTheMapResetsTheGameAndPlays()
        {
            // Puts the title and the main menu back, whatever screens an earlier test left, before
            // walking to the main menu.
            h.Do(() => LoadingScreen.Load(h.ScreenManager, false, null, new PressStart(), new MainMenuScreen()));
            h.ToMainMenu();
            // Values that the start of a game must overwrite. The money check below shows the
            // reset by expecting 500 instead of 7.
            h.Do(() => { DatoGeneralesStaticos.dineroJugador = 7; DatoGeneralesStaticos.numeroOleadaFinal = 9; });
            h.Choose("Start Game");
            Assert.True(h.Until(() => h.ScreenManager.GetScreens().LastOrDefault() is MapMenuSelect));
            // Gives the map menu frames to come in before keys are sent to it.
            h.Frames(10);
            h.Choose("Map 2");
            Assert.True(h.Until(() => h.ScreenManager.GetScreens().LastOrDefault() is ZSurvivalsGame juego && juego.ScreenState == ScreenState.Active));
            Assert.Equal(2, DatoGeneralesStaticos.numeroMapa);
            Assert.Equal(500, DatoGeneralesStaticos.dineroJugador);
            Assert.False(h.Do(() => PressStart.musicStart.IsPlaying));
            Assert.IsType<WeaponColt>(h.Top<ZSurvivalsGame>().player.armaJugador);
            // The zombie manager can be cleared and loaded again, and the game goes on.
            h.Do(() =>
            {
                ZSurvivalsGame juego = h.Top<ZSurvivalsGame>();
                ContentManager contenido = new ContentManager(h.Game.Services, "Content");
                SceneInterface escena = new SceneInterface();
                BillboardResource recurso = new BillboardResource(h.GraphicsDevice);
                Vector3 espera = new Vector3(0, suelo + 1, 100);
                // Clear comes before both loads, which refill the manager with a new
                // ContentManager rooted at "Content", a scene and a billboard resource made here.
                juego.manager.clear();
                juego.manager.LoadContent(h.Game, contenido, h.GraphicsDevice, h.ScreenManager.SpriteBatch, juego.simulation, 1, espera, new Vector3(2.4f, 3.5f, 0.1f), escena, recurso);
                juego.manager.LoadParticulas(h.Game, contenido, juego.simulation, h.GraphicsDevice, h.ScreenManager.SpriteBatch, 1, espera, new Vector3(0.5f, 0.5f, 0.5f), escena, recurso);
            });
            // Do rethrows any exception from the game thread, so these frames fail the test if the
            // reloaded manager breaks the update.
            h.Frames(5);
        }

        [Fact]
        public void ShotKillsTheZombieInFrontAndPaysTheKillBonus()
        {
            ZSurvivalsGame juego = Partida(1);
            Zombi zombi = Zombi(juego, 0, 0, -6, 1);
            int score = DatoGeneralesStaticos.scoreJugador, dinero = DatoGeneralesStaticos.dineroJugador;

            // Press holds Space for one frame and releases it for one, so one shot is fired; the
            // test expects 59 rounds left.
            h.Press(Keys.Space);

            // Checked with no further frames, so the kill must land within the two frames of the
            // press.
            Assert.True(zombi.muerto);
            Assert.Equal(59, h.Do(() => juego.player.armaJugador.Balas));
            Assert.Equal(1, DatoGeneralesStaticos.zombisMuertosTotalPartida);
            // A zombie still coming out of the ground takes every hit as a head shot: 50 + 500, 10 + 40.
            Assert.Equal(score + 550, DatoGeneralesStaticos.scoreJugador);
            Assert.Equal(dinero + 50, DatoGeneralesStaticos.dineroJugador);
            // After the kill, the player's shot no longer reports an object hit.
            Assert.Null(h.Do(() => juego.player.GetObjectColisionDisparo));
            // A meat piece of the burst turns its sprite about the box's own X axis.
            h.Do(() =>
            {
                ContentManager contenido = new ContentManager(h.Game.Services, "Content");
                parteExplosionZombi trozo = new parteExplosionZombi(h.GraphicsDevice, h.ScreenManager.SpriteBatch, 250, Vector3.Zero, Vector3.One, new SceneInterface(),
                    new BillboardResource(h.GraphicsDevice), contenido.Load<LightingEffect>("TrozosCarne"), contenido.Load<Texture2D>("TrozoCarne"));
                // CreateRotationY(π/2) turns (1, 0, 0) into (0, 0, -1), so the box's X axis lies
                // along world Z and the turned sprite tips its Up into Z.
                trozo.GetRigidBody.Pose = new Pose(Vector3F.Zero, Matrix33F.CreateRotationY(MathHelper.PiOver2));
                // The stub SceneState has an identity ViewToWorld, and a new GameTime has no
                // elapsed time.
                trozo.Update(new SceneState(), new GameTime());
                // Reflection walks three private fields, from the piece to its animation, then its
                // billboard, then the scene object whose World is checked.
                object animacion = typeof(parteExplosionZombi).GetField("_animacionTrozo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(trozo);
                object billboard = typeof(AnimacionBillboard).GetField("billBoard", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(animacion);
                SceneObject objeto = (SceneObject)typeof(Billboard).GetField("_SceneObject", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(billboard);
                Assert.True(objeto.World.Up.Z < 0);
            });
        }

        [Fact]
        public void WaveEndsWhenItsZombiesAreDeadAndTheNextOneStarts()
        {
            ZSurvivalsGame juego = Partida(2);
            // Zero lets the first wave begin on the next frames.
            h.Do(() => juego.tiempoOleada = 0);
            // tiempoSalida is cleared on every frame so each zombie of wave 1 comes out with no
            // wait; the wait ends once none are left to come out.
            Assert.True(h.Until(() => { juego.tiempoSalida = 0; return DatoGeneralesStaticos.numeroOleadaFinal == 1 && juego.zombisPorSalir == 0; }));
            // Wave 1 on map 2 is expected to have put 4 zombies in play.
            Assert.Equal(4, h.Do(() => juego.manager.zombis.Count(z => z.zombiActivo)));
            Assert.False(h.Do(() => juego.manager.todosMuertos()));

            h.Do(() => juego.manager.mataTodosLosZombis());
            // tiempoOleada is zeroed every frame to skip the pause between waves, so wave 2 starts
            // as soon as the game counts wave 1 as cleared.
            Assert.True(h.Until(() => { juego.tiempoOleada = 0; return DatoGeneralesStaticos.numeroOleadaFinal == 2; }));

            Assert.Equal(typeZombiStyle.invisible, h.Do(() => juego.manager.TipoZombi));
            // Zombies still to come out plus those already active, so the total does not depend on
            // how many have come out.
            Assert.Equal(6, h.Do(() => juego.zombisPorSalir + juego.manager.zombis.Count(z => z.zombiActivo)));
        }

        [Fact]
        public void FirstWaveZombieComesThroughItsWindowAndHurtsThePlayer()
        {
            ZSurvivalsGame juego = Partida(1);
            // Puts the player at Z -14 and starts the first wave at once.
            h.Do(() => { juego.player.CambiaPosicionJugador(new Vector3(0, suelo, -14)); juego.tiempoOleada = 0; });
            Zombi zombi = h.Do(() => juego.manager.zombis[0]);

            // Each state is awaited in turn with its own frame budget: node, then entrance, then
            // chasing the player.
            Assert.True(h.Until(() => zombi.zombiActivo && zombi.GetEstado == estadoActualRuta.nodo, 300));
            Assert.True(h.Until(() => zombi.GetEstado == estadoActualRuta.entrada, 1200));
            // While the zombie is at the entrance the player must still have full health.
            Assert.Equal(10, h.Do(() => juego.player.salud));
            Assert.True(h.Until(() => zombi.GetEstado == estadoActualRuta.jugador, 600));
            // By the time it chases the player the zombie must be at Z above -21, within 7 of the
            // player's Z of -14.
            Assert.True(h.Do(() => zombi.Pose.Position.Z) > -21);
            Assert.True(h.Until(() => juego.player.salud < 10, 600));
        }

        [Fact]
        public void MonkBulletTakesTwoHealthPoints()
        {
            ZSurvivalsGame juego = Partida(1);
            // The type is set before CambiaZombiMonje is called, and the zombie made next uses it.
            h.Do(() => { juego.manager.TipoZombi = typeZombiStyle.monje; juego.manager.CambiaZombiMonje(); });
            // A toughness of 50 keeps the monk alive while it closes in and fires.
            Zombi monje = Zombi(juego, 0, 0, -12, 50);
            Assert.True(h.Until(() => monje.GetEstado == estadoActualRuta.jugador, 300));

            // Fires directly rather than waiting for the monk's own timing.
            h.Do(() => monje.EfectuaDisparo());

            Assert.True(h.Until(() => juego.player.salud < 10, 120));
            // 10 before the hit and 8 after, so the bullet takes exactly 2, and the hit flag is
            // cleared again.
            Assert.Equal(8, h.Do(() => juego.player.salud));
            Assert.False(h.Do(() => juego.manager.DañoBalaMonje));
        }

        [Fact]
        public void RadioactiveCloudHurtsOnlyWithoutTheGasMask()
        {
            ZSurvivalsGame juego = Partida(1);
            h.Do(() => { juego.manager.TipoZombi = typeZombiStyle.radiactivo; juego.manager.CambiaZombiRadiactivo(); });
            Zombi zombi = Zombi(juego, 0, 0, -8, 1);
            // The mask goes on before the grenade check at the radioactive zombie's position,
            // which starts the cloud.
            h.Do(() => { DatoGeneralesStaticos.mascaraPuesta = true; juego.manager.compruebaDañoGranadaZombis(zombi.Pose.Position); });
            Assert.True(h.Until(() => DatoGeneralesStaticos.radioactividadActiva, 60));

            // Thirty frames inside the cloud with the mask on must leave health at 10.
            h.Frames(30);
            Assert.Equal(10, h.Do(() => juego.player.salud));

            // A second cloud of the same smoke: no fade is reported while the first still has
            // particles, and each cloud stays where it was added.
            humoZombis humo = new humoZombis();
            // A smoke object of its own, loaded without a scene, apart from the one the match
            // uses.
            h.Do(() => { humo.LoadContent(h.Game, h.GraphicsDevice, null); humo.AñadeHumoRadiactivo(new Vector3F(20, 0, 0)); });
            // Waits until the first cloud is active and updateHumo reports no fade.
            Assert.True(h.Until(() => !humo.updateHumo() && humo.activo, 120));
            h.Do(() => humo.AñadeHumoRadiactivo(new Vector3F(-20, 0, 0)));
            Assert.False(h.Do(() => humo.updateHumo()));

            // Built and stepped on the test thread, with no frame and no device, to read its
            // particles directly.
            ParticulasHumoRadiactivo nube = new ParticulasHumoRadiactivo();
            nube.AñadeHumoRadiactivo(new Vector3F(20, 0, 0));
            nube.AñadeHumoRadiactivo(new Vector3F(-20, 0, 0));
            // One step of a second lets the first cloud emit particles.
            nube.Update(TimeSpan.FromSeconds(1));
            ParticleSystem primera = nube.Children[0];
            Assert.True(primera.NumberOfActiveParticles > 0);
            // Every live particle of the first child has X above 10, near its own point at 20,
            // none near the second cloud at -20.
            Assert.All(primera.Parameters.Get<Vector3F>("Position").Values.Take(primera.NumberOfActiveParticles), p => Assert.True(p.X > 10));

            // With the mask off, the cloud still present must cost health within 60 frames.
            h.Do(() => DatoGeneralesStaticos.mascaraPuesta = false);
            Assert.True(h.Until(() => juego.player.salud < 10, 60));
        }

        [Fact]
        public void GasMaskButtonFadesToPutTheMaskOnAndOff()
        {
            Partida(1);
            // The player owns a mask, so E can put it on.
            h.Do(() => DatoGeneralesStaticos.mascaraGas = true);

            h.Press(Keys.E);
            // Read straight from the test thread: Press has returned, so the game thread is idle
            // until the next call.
            Assert.True(DatoGeneralesStaticos.ponerseMascara);
            // The flag stays set during the fade and clears when it ends, by which time the mask
            // state has flipped.
            Assert.True(h.Until(() => !DatoGeneralesStaticos.ponerseMascara, 120));
            Assert.True(DatoGeneralesStaticos.mascaraPuesta);

            h.Press(Keys.E);
            Assert.True(h.Until(() => !DatoGeneralesStaticos.ponerseMascara, 120));
            Assert.False(DatoGeneralesStaticos.mascaraPuesta);
        }

        [Fact]
        public void GrenadeKillsInsideSixUnitsAndHurtsUpToTwelve()
        {
            ZSurvivalsGame juego = Partida(1);
            // G is held for five frames and then released for two, which throws one grenade.
            h.Hold(Keys.G);
            h.Frames(5);
            h.Hold();
            h.Frames(2);
            Granada granada = h.Do(() => juego.granadas.Single(g => g.GetActiva));
            // A large tiempo keeps the grenade from going off while it lands and settles over the
            // next 120 frames.
            h.Do(() => granada.tiempo = 100000);
            h.Frames(120);
            // One of the reset stock is used; the three-throw test expects three throws to leave
            // 0.
            Assert.Equal(2, DatoGeneralesStaticos.numeroGranadas);
            Vector3F punto = h.Do(() => granada.GetPosition);
            // At 4 units the near zombie is inside the kill range of 6. The far one, at 9, lies
            // between 6 and 12.
            Zombi cerca = Zombi(juego, 0, punto.X + 4, punto.Z, 30);
            Zombi lejos = Zombi(juego, 1, punto.X, punto.Z + 9, 30);
            // Zero tiempo sets it off within the next two frames.
            h.Do(() => granada.tiempo = 0);
            h.Frames(2);

            Assert.False(h.Do(() => granada.GetActiva));
            Assert.True(cerca.muerto);
            Assert.False(lejos.muerto);
            // Both zombies start at toughness 30, so at 9 units the far one loses 20 and lives
            // with 10.
            Assert.Equal(10, lejos.durezaZombi);
        }

        [Fact]
        public void ThreeQuickThrowsPutThreeGrenadesInTheAirAndAllExplode()
        {
            ZSurvivalsGame juego = Partida(1);
            for (int i = 0; i < 3; i++)
            {
                h.Hold(Keys.G);
                // Two frames down and two up per throw, so all three leave the hand before any
                // explodes.
                h.Frames(2);
                h.Hold();
                h.Frames(2);
            }

            Assert.Equal(0, DatoGeneralesStaticos.numeroGranadas);
            // Every grenade in the list must be in the air at the same time.
            Assert.True(h.Do(() => juego.granadas.All(g => g.GetActiva)));
            // They must all go off without more input, within 240 frames.
            Assert.True(h.Until(() => juego.granadas.All(g => !g.GetActiva), 240));
        }

        [Fact]
        public void BombKillsEveryZombie()
        {
            ZSurvivalsGame juego = Partida(3);
            // A toughness of 50 means a normal hit would not do; the bomb must kill regardless.
            Zombi(juego, 0, 6, 6, 50);
            Zombi(juego, 1, -6, -6, 50);
            h.Do(() => DatoGeneralesStaticos.bombaEspecial = 1);

            // C spends the one bomb set just before.
            h.Press(Keys.C);

            Assert.Equal(0, DatoGeneralesStaticos.bombaEspecial);
            Assert.True(DatoGeneralesStaticos.activaExplosionBomba);
            Assert.True(h.Do(() => juego.manager.zombis[0].muerto && juego.manager.zombis[1].muerto));
            // An absolute value, which relies on the score reset when Partida started the match.
            Assert.Equal(1000, DatoGeneralesStaticos.scoreJugador);
            // The explosion flag clears by itself within 300 frames.
            Assert.True(h.Until(() => !DatoGeneralesStaticos.activaExplosionBomba, 300));
            // The blast's particles grow with their age.
            ParticleSystem anillo = paticulaExplosionBomba.create();
            for (int i = 0; i < 10; i++)
                anillo.Update(TimeSpan.FromSeconds(1 / 60.0));
            float[] tamaños = anillo.Parameters.Get<float>("Size").Values.Take(anillo.NumberOfActiveParticles).ToArray();
            // The youngest particles stay under 1 and the oldest pass 3.
            Assert.True(tamaños.Min() < 1 && tamaños.Max() > 3);
        }

        [Fact]
        public void SwapTakesTheSecondaryWeaponWithItsAmmo()
        {
            ZSurvivalsGame juego = Partida(1);
            // The secondary weapon and its ammo are set directly; Q swaps to it.
            h.Do(() => { DatoGeneralesStaticos.ArmaSecundaria = tiposArmasGenerales.Thompson; DatoGeneralesStaticos.municionArmaSecundaria = 300; });

            h.Press(Keys.Q);
            Assert.True(h.Until(() => juego.player.armaJugador is WeaponThompson, 120));
            Assert.False(DatoGeneralesStaticos.llevaArmaPrincipal);
            // The 300 rounds set for the secondary are what the weapon must carry.
            Assert.Equal(300, h.Do(() => juego.player.armaJugador.Balas));
            // The test waits for the swapped-in weapon to settle at its default height.
            Assert.True(h.Until(() => juego.player.armaJugador.Position.Y == juego.player.armaJugador.armaPosicionYDefaul, 120));
        }

        [Fact]
        public void LadderTakesThePlayerUpToThePlatform()
        {
            ZSurvivalsGame juego = Partida(1);
            // Starts at X 7, Z 8, and D with R held must carry the player past X 8.5.
            h.Do(() => juego.player.CambiaPosicionJugador(new Vector3(7f, suelo, 8)));
            h.Hold(Keys.D, Keys.R);
            // Its result is not asserted; the check below on X covers it.
            h.Until(() => juego.player.Pose.Position.X > 8.5f, 300);
            h.Hold();
            // Thirty frames with no keys let the player settle before the feet are read.
            h.Frames(30);

            Vector3F pies = h.Do(() => juego.player.Pose.Position);
            Assert.True(pies.X > 8.5f);
            Assert.InRange(pies.Y, suelo + 3.5f, suelo + 3.8f);
        }

        [Fact]
        public void ShootingTheCruzUnlocksTheMapsSpecialWeapon()
        {
            ZSurvivalsGame juego = Partida(3);
            h.Do(() =>
            {
                // Locks entry 2 so that unlocking it shows.
                DatoGeneralesStaticos.armasBloqueadas[2] = 1;
                // Places the player, with three frames to settle, so that one shot from there is
                // expected to hit the object that unlocks the weapon.
                juego.player.CambiaPosicionJugador(new Vector3(-0.5f, suelo, 17.5f));
            });
            h.Frames(3);

            h.Press(Keys.Space);

            Assert.Equal(0, DatoGeneralesStaticos.armasBloqueadas[2]);
            Assert.True(DatoGeneralesStaticos.armamentoExpecialActivo);
        }

        [Fact]
        public void ShopOpenedFromPlaySellsAndReloadsTheWeapon()
        {
            ZSurvivalsGame juego = Partida(1);
            // Ten rounds both in the saved state and in the weapon in hand.
            h.Do(() => { DatoGeneralesStaticos.municionArmaPrincipal = 10; juego.player.armaJugador.Balas = 10; });

            h.Press(Keys.Tab);
            Assert.IsType<MenuCompraArmas>(h.Top<GameScreen>());
            h.Press(Keys.E);

            // The test expects 50 taken from the reset 500, and both counts refilled from 10 to
            // 60.
            Assert.Equal(450, DatoGeneralesStaticos.dineroJugador);
            Assert.Equal(60, DatoGeneralesStaticos.municionArmaPrincipal);
            Assert.Equal(60, h.Do(() => juego.player.armaJugador.Balas));

            // Escape closes the shop and play is on top again.
            h.Press(Keys.Escape);
            Assert.IsType<ZSurvivalsGame>(h.Top<GameScreen>());
        }

        [Fact]
        public void SpecialShopSellsOnlyAnUnlockedWeapon()
        {
            ZSurvivalsGame juego = Partida(1);
            // Enough money for any weapon, with entry 0 locked, so the first purchase must fail on
            // the lock alone.
            h.Do(() => { DatoGeneralesStaticos.dineroJugador = 20000; DatoGeneralesStaticos.armasBloqueadas[0] = 1; });

            h.Press(Keys.Back);
            Assert.IsType<MenuCompraArmasExpecial>(h.Top<GameScreen>());
            h.Press(Keys.E);
            Assert.Equal(20000, DatoGeneralesStaticos.dineroJugador);

            h.Do(() => DatoGeneralesStaticos.armasBloqueadas[0] = 0);
            h.Press(Keys.E);
            Assert.Equal(tiposArmasGenerales.GunB, DatoGeneralesStaticos.ArmaSecundaria);
            // The test expects the price at index 6 of PrecioArmasGenerales to have been taken for
            // GunB.
            Assert.Equal(20000 - DatoGeneralesStaticos.PrecioArmasGenerales[6], DatoGeneralesStaticos.dineroJugador);

            // Pushing the left stick to the left moves the cursor at once, from GunB round to the Laser.
            h.Do(() =>
            {
                // Unlocks the Laser before the cursor reaches it.
                DatoGeneralesStaticos.armasBloqueadas[2] = 0;
                // Input.Lee is fed pad states directly, and the screen's Update is called with no
                // focus or cover flags, with no frame in between.
                Input.Lee(new GamePadState(new Vector2(-1, 0), Vector2.Zero, 0, 0, new Buttons[0]), new KeyboardState());
                h.Top<GameScreen>().Update(new GameTime(), false, false);
                // The stick is still held left, now with A, so the second update buys the entry
                // under the cursor.
                Input.Lee(new GamePadState(new Vector2(-1, 0), Vector2.Zero, 0, 0, Buttons.A), new KeyboardState());
                h.Top<GameScreen>().Update(new GameTime(), false, false);
            });
            Assert.Equal(tiposArmasGenerales.Laser, DatoGeneralesStaticos.ArmaPrincipal);

            h.Press(Keys.Escape);
            Assert.IsType<ZSurvivalsGame>(h.Top<GameScreen>());
        }

        [Fact]
        public void PauseStopsTheGameUntilResumeAndQuitGoesBackToTheMenu()
        {
            ZSurvivalsGame juego = Partida(1);
            // One press of P opens the pause menu and sets the paused flag.
            h.Press(Keys.P);
            Assert.IsType<PauseMenuScreen>(h.Top<GameScreen>());
            Assert.True(DatoGeneralesStaticos.gameInPaused);

            Vector3F antes = h.Do(() => juego.player.Pose.Position);
            h.Hold(Keys.W);
            h.Frames(20);
            h.Hold();
            // Twenty frames with W held must leave the player exactly where it was.
            Assert.Equal(antes, h.Do(() => juego.player.Pose.Position));

            h.Choose("Resume");
            Assert.True(h.Until(() => h.ScreenManager.GetScreens().Last() is ZSurvivalsGame));
            Assert.False(DatoGeneralesStaticos.gameInPaused);

            h.Press(Keys.P);
            // Lets the pause menu come in before Choose sends keys.
            h.Frames(10);
            h.Choose("Quit");
            Assert.True(h.Until(() => h.ScreenManager.GetScreens().Last() is MessageBoxScreen));
            // Enter confirms the quit box and leads to the main menu.
            h.Press(Keys.Enter);
            Assert.True(h.Until(() => h.ScreenManager.GetScreens().Last() is MainMenuScreen));
        }

        [Fact]
        public void DeathSinksTheViewUnderTheFinalScoreThenGoesBackToTheTitle()
        {
            ZSurvivalsGame juego = Partida(2);
            // Inverting the view gives the camera's world matrix, whose translation Y is the eye
            // height.
            float ojo = h.Do(() => Matrix.Invert(ZSurvivalsGame.Vista).Translation.Y);
            // Zero health is set directly rather than taken in play.
            h.Do(() => juego.player.salud = 0);

            Assert.True(h.Until(() => h.ScreenManager.GetScreens().Last() is ScoreFinalMenuScreen, 120));
            Assert.True(DatoGeneralesStaticos.gameOver);
            // Compared exactly with 0.3f, so it must be that constant.
            Assert.True(h.Until(() => juego.player.CharacterController.Height == 0.3f, 60));
            // Two more frames let the view follow the shrunk capsule before it is read.
            h.Frames(2);
            // The eye stays 0.2 below the top of the dead capsule, which keeps its centre and shrinks from 2 to 0.3.
            Assert.Equal(ojo - 0.88f, h.Do(() => Matrix.Invert(ZSurvivalsGame.Vista).Translation.Y), 1);
            // The dead player's body must have been taken out of the simulation.
            Assert.False(h.Do(() => juego.simulation.RigidBodies.Contains(juego.player.CharacterController.Body)));
            Assert.True(h.Until(() => h.ScreenManager.GetScreens().Last() is MainMenuScreen, 1200));
        }
    }
}
