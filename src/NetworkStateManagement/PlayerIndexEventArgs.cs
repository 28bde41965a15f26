/*
 * Event arguments that carry one XNA PlayerIndex, fixed in the constructor and exposed through a
 * read-only property.
 */
using System;
using Microsoft.Xna.Framework;

namespace NetworkStateManagement
{
    class PlayerIndexEventArgs : EventArgs
    {
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        PlayerIndex playerIndex;

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }

        }
    }
}
