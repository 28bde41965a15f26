#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using _meldaLor;
#endregion

namespace NetworkStateManagement
{
    /// <summary>
    /// Helper for reading input from keyboard and gamepad. Keeps the current and
    /// previous state of the four pads and the keyboard, so it can tell when a
    /// button or key has just been pressed. The keyboard stands for the pad of
    /// DatoGeneralesStaticos.mandoJugador: Enter = A/Start, Escape = B/Back,
    /// arrow keys = DPad and left stick.
    /// </summary>
    public class InputState
    {
        #region Fields

        public const int MaxInputs = 4;

        public KeyboardState CurrentKeyboardState;
        public KeyboardState LastKeyboardState;

        public readonly GamePadState[] CurrentGamePadStates;
        public readonly GamePadState[] LastGamePadStates;

        #endregion

        #region Initialization

        public InputState()
        {
            CurrentGamePadStates = new GamePadState[MaxInputs];
            LastGamePadStates = new GamePadState[MaxInputs];
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads the latest state of the keyboard and gamepads.
        /// </summary>
        public void Update()
        {
            LastKeyboardState = CurrentKeyboardState;
            CurrentKeyboardState = Keyboard.GetState();

            for (int i = 0; i < MaxInputs; i++)
            {
                LastGamePadStates[i] = CurrentGamePadStates[i];
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
            }
        }

        /// <summary>
        /// A key pressed this update. The keyboard counts as the controlling player,
        /// or as mandoJugador when any player is accepted.
        /// </summary>
        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer,
                                            out PlayerIndex playerIndex)
        {
            playerIndex = controllingPlayer ?? DatoGeneralesStaticos.mandoJugador;

            return (CurrentKeyboardState.IsKeyDown(key) &&
                    LastKeyboardState.IsKeyUp(key));
        }

        /// <summary>
        /// A button pressed this update on the controlling player's pad, or on any
        /// pad when controllingPlayer is null (playerIndex tells which).
        /// </summary>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer,
                                                     out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentGamePadStates[i].IsButtonDown(button) &&
                        LastGamePadStates[i].IsButtonUp(button));
            }
            else
            {
                return (IsNewButtonPress(button, PlayerIndex.One, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Two, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Three, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Four, out playerIndex));
            }
        }

        public bool IsMenuSelect(PlayerIndex? controllingPlayer,
                                 out PlayerIndex playerIndex)
        {
            return IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex);
        }

        public bool IsMenuCancel(PlayerIndex? controllingPlayer,
                                 out PlayerIndex playerIndex)
        {
            return IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex);
        }

        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            return IsMenu(Buttons.DPadUp, Buttons.LeftThumbstickUp, Keys.Up, controllingPlayer);
        }

        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            return IsMenu(Buttons.DPadDown, Buttons.LeftThumbstickDown, Keys.Down, controllingPlayer);
        }

        public bool IsMenuLeft(PlayerIndex? controllingPlayer)
        {
            return IsMenu(Buttons.DPadLeft, Buttons.LeftThumbstickLeft, Keys.Left, controllingPlayer);
        }

        public bool IsMenuRight(PlayerIndex? controllingPlayer)
        {
            return IsMenu(Buttons.DPadRight, Buttons.LeftThumbstickRight, Keys.Right, controllingPlayer);
        }

        bool IsMenu(Buttons dpad, Buttons stick, Keys key, PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewButtonPress(dpad, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(stick, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(key, controllingPlayer, out playerIndex);
        }

        #endregion
    }
}
