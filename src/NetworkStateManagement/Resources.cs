/*
 * Holds the fixed text shown by the loading and message screens, each one returned by a read-only
 * static property.
 */
namespace NetworkStateManagement
{
    /// <summary>
    /// Strings of the message screens.
    /// </summary>
    internal static class Resources
    {
        internal static string Loading { get { return "Loading..."; } }

        /// <summary>
        /// The leading line break places the button hints one line below any text that comes before
        /// them in the same string.
        /// </summary>
        internal static string MessageBoxUsage { get { return "\nA button, Enter = ok\nB button, Esc = cancel"; } }

        internal static string ErrorTrialMode { get { return "This functionality is not available in trial mode"; } }

        internal static string ErrorGamerPrivilege { get { return "You must sign in a suitable gamer profile\nin order to access this functionality"; } }

        internal static string ErrorSessionFull { get { return "This session is already full"; } }

        /// <summary>
        /// The embedded line breaks split this message over three lines.
        /// </summary>
        internal static string ErrorSessionNotFound { get { return "Session not found. It may have ended,\nor there may be no network connectivity\nbetween the local machine and session host"; } }

        internal static string ErrorSessionNotJoinable { get { return "You must wait for the host to return to\nthe lobby before you can join this session"; } }

        internal static string ErrorNetworkNotAvailable { get { return "Networking is not available"; } }

        internal static string ErrorNetwork { get { return "Networking error"; } }

        internal static string ErrorUnknown { get { return "An unknown error occurred"; } }
    }
}
