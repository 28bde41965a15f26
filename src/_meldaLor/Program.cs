/*
 * Entry point. It registers the DigitalRune serial number before any game object exists, then runs
 * StarterGame in a using block so the game is disposed when Run returns.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace _meldaLor
{
    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            DigitalRune.Licensing.AddSerialNumber("YOUR-DIGITALRUNE-SERIAL-NUMBER");

            using (StarterGame game = new StarterGame())
            {
                game.Run();
            }
        }
    }
}
