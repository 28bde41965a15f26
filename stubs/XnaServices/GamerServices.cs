// Stand-in for Microsoft.Xna.Framework.GamerServices (XNA 4.0): trial flag, signed-in profiles, Marketplace and
// message boxes. No LIVE service here: trial stays on unless a test turns SimulateTrialMode off, the Marketplace buys
// nothing, message boxes complete at once, and no profile is signed in unless a test signs one in.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { Warning }

    public enum GamerPresenceMode { MainMenu }

    public class GamerPrivilegeException : Exception { }

    public static class Guide
    {
        // The game is unpaid: IsTrialMode follows this flag, which starts true.
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode { get { return SimulateTrialMode; } }

        // Nothing stays on screen: the Marketplace and message boxes close at once.
        public static bool IsVisible { get { return false; } }

        // There is no store: nothing is bought and the trial flag is left as it is.
        public static void ShowMarketplace(PlayerIndex player) { }

        // The box is answered at once with its focused button, and the callback runs before this returns.
        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            MessageBoxResult result = new MessageBoxResult(state, focusButton);
            if (callback != null)
                callback(result);
            return result;
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return ((MessageBoxResult)result).Button;
        }

        sealed class MessageBoxResult : IAsyncResult
        {
            public readonly int? Button;
            readonly object state;
            public MessageBoxResult(object state, int? button) { this.state = state; Button = button; }
            public object AsyncState { get { return state; } }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    public class GamerPrivileges
    {
        public bool AllowOnlineSessions { get; internal set; }
    }

    public class GamerPresence
    {
        public GamerPresenceMode PresenceMode { get; set; }
    }

    public abstract class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers { get { return signedInGamers; } }

        public string Gamertag { get; internal set; }
    }

    public class SignedInGamer : Gamer
    {
        readonly GamerPrivileges privileges = new GamerPrivileges();
        readonly GamerPresence presence = new GamerPresence();

        internal SignedInGamer() { }

        public bool IsSignedInToLive { get; internal set; }
        public GamerPrivileges Privileges { get { return privileges; } }
        public GamerPresence Presence { get { return presence; } }
    }

    // One slot per pad; an empty slot reads as null. Tests sign a profile in and out with SignIn/SignOut.
    public class SignedInGamerCollection
    {
        readonly SignedInGamer[] gamers = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex index] { get { return gamers[(int)index]; } }

        public SignedInGamer SignIn(PlayerIndex index, string gamertag, bool isSignedInToLive, bool allowOnlineSessions)
        {
            SignedInGamer gamer = new SignedInGamer();
            gamer.Gamertag = gamertag;
            gamer.IsSignedInToLive = isSignedInToLive;
            gamer.Privileges.AllowOnlineSessions = allowOnlineSessions;
            gamers[(int)index] = gamer;
            return gamer;
        }

        public void SignOut(PlayerIndex index)
        {
            gamers[(int)index] = null;
        }
    }

    // With every call above answered at once there is nothing left to pump each frame.
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }
}
