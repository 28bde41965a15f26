/*
 * Drives the shared game from start-up to the main menu and checks that the save device is ready,
 * the player defaults to Guest and PressStart stays at the bottom of the screen stack.
 */
using System.Linq;
using _meldaLor;
using NetworkStateManagement;
using Xunit;

namespace ZSurvivals.Tests
{
    [Collection("Game")]
    public class StartupTests
    {
        readonly GameHarness h;
        public StartupTests(GameHarness h) { this.h = h; }

        [Fact]
        public void StartUpReachesMainMenuAsGuest()
        {
            Assert.IsType<MainMenuScreen>(h.ToMainMenu());
            Assert.True(StarterGame.saveDevice.IsReady);
            Assert.Equal("Guest", DatoGeneralesStaticos.NombreGamertagJugador);
            Assert.IsType<PressStart>(h.Screens[0]);
        }
    }
}
