/*
 * Turns a network exception into readable text for a message box. GetErrorMessage runs first,
 * inside the base constructor call, and tests the exception from the most specific case to the
 * most general. An unknown type, or a null exception, ends at the generic unknown-error text.
 */
using System;

using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

using _meldaLor;

namespace NetworkStateManagement
{
    /// <summary>
    /// Screen used to display various network error message boxes.
    /// </summary>
    class NetworkErrorScreen : MessageBoxScreen
    {
        public NetworkErrorScreen(Exception exception)
            : base(GetErrorMessage(exception), false)
        { }

        /// <summary>
        /// Maps a network exception to a more friendly user-readable message
        /// that can be displayed in a message box.
        /// </summary>
        static string GetErrorMessage(Exception exception)
        {
            // Privilege failures are checked first, and their text depends on whether the game is
            // running as a trial.
            if (exception is GamerPrivilegeException)
            {
                if (Guide.IsTrialMode)
                    return Resources.ErrorTrialMode;
                else
                    return Resources.ErrorGamerPrivilege;
            }

            NetworkSessionJoinException joinException = exception as
                NetworkSessionJoinException;

            if (joinException != null)
            {
                // Join errors other than the three listed leave the switch and fall through to the
                // type checks below.
                switch (joinException.JoinError)
                {
                    case NetworkSessionJoinError.SessionFull:
                        return Resources.ErrorSessionFull;

                    case NetworkSessionJoinError.SessionNotFound:
          

                                                return Resources.ErrorSessionNotFound;

                    case NetworkSessionJoinError.SessionNotJoinable:
                        return Resources.ErrorSessionNotJoinable;
                }
            }

            // This is tested before the broader NetworkException check so that the more specific
            // message wins.
            if (exception is NetworkNotAvailableException)
                return Resources.ErrorNetworkNotAvailable;

            if (exception is NetworkException)
                return Resources.ErrorNetwork;

            // Both `is` tests and the `as` cast fail for null, so a null exception also ends here.
            return Resources.ErrorUnknown;
        }
    }
}
