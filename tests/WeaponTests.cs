/*
 * Tests weapons inside the shared game harness. One test loads the GunB and laser textures through
 * a separate content manager, then builds, initialises and draws fresh weapons; the other steps
 * the M18 animation one update at a time to see exactly when it reopens firing.
 */
using System;
using _meldaLor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace ZSurvivals.Tests
{
    [Collection("Game")]
    public class WeaponTests
    {
        readonly GameHarness h;

        public WeaponTests(GameHarness h)
        {
            this.h = h;
        }

        // The static texture arrays must outlive any weapon built after Load (a swap builds a new one).
        [Fact]
        public void GunBAndLaserKeepTheirTexturesWhenBuiltAfterLoad()
        {
            h.Do(() =>
            {
                // The weapons are constructed only after both static Load calls, the same order a
                // weapon swap follows.
                var content = new ContentManager(h.Game.Services, "Content");
                WeaponGunB.Load(content);
                WeaponLaser.Load(content);
                var gunB = new WeaponGunB();
                var laser = new WeaponLaser();
                gunB.Inicializa();
                laser.Inicializa();
                // Each default Y is 720 minus half the height of the weapon's texture, so a
                // 200-pixel-tall GunB0 would give 620.
                Assert.Equal(720 - content.Load<Texture2D>("Weapon/GunB0").Height / 2, gunB.armaPosicionYDefaul);
                Assert.Equal(720 - content.Load<Texture2D>("Weapon/laser4").Height / 2, laser.armaPosicionYDefaul);
                var spriteBatch = new SpriteBatch(h.GraphicsDevice);
                spriteBatch.Begin();
                gunB.draw(spriteBatch);
                laser.draw(spriteBatch);
                spriteBatch.End();
                // Releases the assets loaded through this test's own manager.
                content.Unload();
            });
        }

        // The shotgun fires once per press: the gate Player closed on the shot reopens only after the pump.
        [Fact]
        public void ShotgunReopensOnlyAfterItsPumpCycle()
        {
            h.Do(() =>
            {
                var m18 = new WeaponM18 { animacionActiva = true, proximoDisparo = false };
                var paso = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.03));
                // Runs maxAnimacion + 1 updates of 0.03 seconds each. The gate must still be
                // closed before every update, then be open after the last one, with the animation
                // ended.
                for (int i = 0; i <= m18.maxAnimacion; i++)
                {
                    Assert.False(m18.proximoDisparo);
                    m18.UpdateAnimacion(paso, 0, ZSurvivalsGame.soundBank);
                }
                Assert.True(m18.proximoDisparo);
                Assert.False(m18.animacionActiva);
            });
        }
    }
}
