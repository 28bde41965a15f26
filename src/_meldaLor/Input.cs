using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace _meldaLor
{
    /// <summary>
    /// Estado del mando de DatoGeneralesStaticos.mandoJugador y del teclado, leido una vez por
    /// frame. El teclado hace de mando: flechas stick derecho, Space RT,
    /// G RB, C LB, Q Y, E A, Escape B, Tab X, P Start, Backspace Back,
    /// R/F/Z/X DPad arriba/abajo/izquierda/derecha, LeftShift click del stick izquierdo.
    /// W A S D no van al stick izquierdo: Player las lee el mismo y no balancean la cabeza.
    /// </summary>
    public class Input : GameComponent
    {
        static readonly Keys[] teclas = { Keys.Space, Keys.G, Keys.C, Keys.Q, Keys.E, Keys.Escape,
                                          Keys.Tab, Keys.P, Keys.Back,
                                          Keys.R, Keys.F, Keys.Z, Keys.X, Keys.LeftShift };

        static readonly Buttons[] botonesTeclas = { Buttons.RightTrigger, Buttons.RightShoulder, Buttons.LeftShoulder,
                                                    Buttons.Y, Buttons.A, Buttons.B,
                                                    Buttons.X, Buttons.Start, Buttons.Back,
                                                    Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight,
                                                    Buttons.LeftStick };

        static readonly Buttons[] botonesMando = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.Start,
                                                   Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.LeftStick, Buttons.RightStick,
                                                   Buttons.BigButton, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };

        // Estado actual y del frame anterior; las pruebas los fijan con Lee.
        internal static GamePadState padActual, padAnterior;
        internal static KeyboardState tecladoActual, tecladoAnterior;

        public Input(Game game)
            : base(game)
        {
        }

        public static GamePadState GamePadState
        {
            get { return padActual; }
        }

        public override void Update(GameTime gameTime)
        {
            Lee(GamePad.GetState(DatoGeneralesStaticos.mandoJugador), Keyboard.GetState());

            base.Update(gameTime);
        }

        /// <summary>
        /// Pasa el estado actual a anterior y junta el mando con las teclas.
        /// </summary>
        internal static void Lee(GamePadState mando, KeyboardState teclado)
        {
            padAnterior = padActual;
            tecladoAnterior = tecladoActual;
            tecladoActual = teclado;

            List<Buttons> botones = new List<Buttons>();
            foreach (Buttons boton in botonesMando)
            {
                if (mando.IsButtonDown(boton))
                    botones.Add(boton);
            }
            for (int i = 0; i < teclas.Length; i++)
            {
                if (teclado.IsKeyDown(teclas[i]) && !botones.Contains(botonesTeclas[i]))
                    botones.Add(botonesTeclas[i]);
            }

            Vector2 derecho = mando.ThumbSticks.Right + Direccion(teclado, Keys.Up, Keys.Down, Keys.Left, Keys.Right);
            float gatillo = teclado.IsKeyDown(Keys.Space) ? 1f : mando.Triggers.Right;

            padActual = new GamePadState(mando.ThumbSticks.Left,
                                         Vector2.Clamp(derecho, -Vector2.One, Vector2.One),
                                         mando.Triggers.Left, gatillo, botones.ToArray());
        }

        static Vector2 Direccion(KeyboardState teclado, Keys arriba, Keys abajo, Keys izquierda, Keys derecha)
        {
            Vector2 direccion = Vector2.Zero;
            if (teclado.IsKeyDown(arriba)) direccion.Y += 1;
            if (teclado.IsKeyDown(abajo)) direccion.Y -= 1;
            if (teclado.IsKeyDown(izquierda)) direccion.X -= 1;
            if (teclado.IsKeyDown(derecha)) direccion.X += 1;
            return direccion;
        }

        /// <summary>
        /// El boton se ha pulsado en este frame.
        /// </summary>
        public static bool IsPressed(Buttons boton)
        {
            return padActual.IsButtonDown(boton) && padAnterior.IsButtonUp(boton);
        }

        public static bool IsDown(Buttons boton)
        {
            return padActual.IsButtonDown(boton);
        }

        public static bool IsPressed(Keys tecla)
        {
            return tecladoActual.IsKeyDown(tecla) && tecladoAnterior.IsKeyUp(tecla);
        }
    }
}
