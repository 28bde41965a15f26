// Stand-in for Microsoft.Xna.Framework.Net (XNA 4.0): only the exception types the network error screen tells apart.
// No sessions exist here.
using System;

namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionJoinError { SessionFull, SessionNotFound, SessionNotJoinable }

    public class NetworkException : Exception { }

    public class NetworkNotAvailableException : NetworkException { }

    public class NetworkSessionJoinException : NetworkException
    {
        public NetworkSessionJoinError JoinError { get; private set; }
    }
}
