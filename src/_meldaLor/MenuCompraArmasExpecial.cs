/*
 * Runs a popup shop screen with three buyable weapons laid out in one grid row, reading and
 * writing the shared state in DatoGeneralesStaticos. The constructor and every Update turn the two
 * equipped weapon values into grid columns: values above 5 become value − 6, and anything else
 * becomes −1. Those columns decide whether pressing A buys the weapon under the cursor or refills
 * its ammo. Update also moves the cursor, closes the screen on B and sets pintaRojo after any
 * failed purchase. Draw paints prices, locks, green markers on held weapons, and either a blue
 * cursor or a blinking red one that clears pintaRojo when the blink finishes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Audio;

using NetworkStateManagement;

namespace _meldaLor
{
    /// <summary>
    /// Shop screen for the three special weapons. Cursor, markers and the blink state live in
    /// instance fields, while money, weapons, ammo, prices and locks are read from and written to
    /// the static fields of DatoGeneralesStaticos.
    /// </summary>
    public class MenuCompraArmasExpecial : GameScreen
    {
        /// <summary>
        /// Length of each red-on and each off phase of the failure blink. Draw restores tiempo to
        /// this value at the start of every phase.
        /// </summary>
        public const float maximoTiempoEncendido = 0.2f; //Seconds
        
        Texture2D tienda;
        Texture2D selectorAzul;
        Texture2D selectorRojo;
        Texture2D selectorVerde;
        Texture2D selectorCandado;
        /// <summary>
        /// Created only once, in LoadContent, and then reused for every asset load.
        /// </summary>
        ContentManager content;


        /// <summary>
        /// Cell origin and spacing. Column c and row r are drawn at (128 + 256c, 64 + 180r). With
        /// row 2 this gives y = 424 and x = 128, 384 and 640, which are the same rectangles Draw
        /// uses for the locks.
        /// </summary>
        private int posicionInicioX = 128; //128
        private int posicionInicioY = 64; //64

        private int offsetX = 256;
        private int offsetY = 180;

        //Indexación menú principal
        int indexOrizontal;
        /// <summary>
        /// Cursor row. Only row 2 is ever assigned, so the cursor moves horizontally only.
        /// </summary>
        int indexVertical = 2;
        /// <summary>
        /// Grid cell of the held primary weapon. The column is −1 when that weapon is not one of
        /// this screen's three, so no green marker is drawn and a purchase treats every column as
        /// not held.
        /// </summary>
        int indexOrizontalArmaPrincipal;
        int indexVerticalArmaPrincipal;
        int indexOrizontalArmaSecundaria;
        int indexVerticalArmaSecundaria;

        //Mouse y teclado
        float ypresion;
        /// <summary>
        /// Left stick X from the previous Update. The stick checks compare against it so that a
        /// held stick moves the cursor only once.
        /// </summary>
        float xpresion;
        
        /// <summary>
        /// Blink countdown in seconds. Draw resets it to maximoTiempoEncendido on every frame
        /// without a blink, so the initial 0.5 is replaced on the first Draw.
        /// </summary>
        public float tiempo = 0.5f;
        /// <summary>
        /// True during a red-on phase of the blink and false during an off phase.
        /// </summary>
        public bool encendidoRojo = true;
        /// <summary>
        /// Number of red-to-off transitions left before the blink stops. The blink ends when this
        /// value drops below zero.
        /// </summary>
        public int numeroIntermitentes = 3;

        /// <summary>
        /// Integer copies of the equipped weapon values, refreshed at the top of each Update and
        /// read by Draw.
        /// </summary>
        int armaprincipal;
        int armasecundaria;

        SpriteFont spriteFontVerde;
        SpriteFont spriteFontBlanco;
        SpriteFont spriteFontRojo;
        Texture2D botonA;
        Texture2D botonB;
        /// <summary>
        /// Static, so it can be read without this instance. It is set true on each Update while the
        /// screen is active and set false when B closes the screen.
        /// </summary>
        public static bool activeCompra;
        /// <summary>
        /// Copy of the cursor column that selects the purchase case.
        /// </summary>
        int descripcion;
        /// <summary>
        /// Set by any failed purchase. It is cleared by moving the cursor, by B, or when Draw
        /// finishes the red blink.
        /// </summary>
        bool pintaRojo;

        /// <summary>
        /// Each sound is fetched from the sound bank as a fresh cue right before it plays. These
        /// fields only keep the last cue fetched.
        /// </summary>
        Cue sonidoFalloCompra; 
        Cue sonidoSelectorCasillasCompra; 
        Cue sonidoEquipamientoCompra;

        /// <summary>
        /// Places the cursor on the column of the weapon in the primary slot when
        /// llevaArmaPrincipal is set, or in the secondary slot otherwise. For example,
        /// armaprincipal 7 gives column 1. A weapon value of 5 or less, or −1, puts the cursor on
        /// column 0. The marker columns for both slots are set up the same way, using −1 for "not
        /// here".
        /// </summary>
        public MenuCompraArmasExpecial()
        {
            IsPopup = true;

            armaprincipal = (int)DatoGeneralesStaticos.ArmaPrincipal;
            armasecundaria = (int)DatoGeneralesStaticos.ArmaSecundaria;

            //Se inicia al principio la variable
            if (DatoGeneralesStaticos.llevaArmaPrincipal)
            {
                // −1 and values up to 5 both fall back to column 0, so only values above 5 move
                // the cursor.
                if(armaprincipal != -1)
                {
                    if(armaprincipal > 5)
                    {
                        indexOrizontal = armaprincipal - 6;
                        indexVertical = 2;
                    }else
                    {
                        indexOrizontal = 0;
                        indexVertical = 2;
                    }
                }else
                {
                    indexOrizontal = 0;
                    indexVertical = 2;
                }
            }
            else 
            {
                if(armasecundaria != -1)
                {
                    if (armasecundaria > 5)
                    {
                        indexOrizontal = armasecundaria - 6;
                        indexVertical = 2;
                    }
                    else
                    {
                        indexOrizontal = 0;
                        indexVertical = 2;
                    }
                }else
                {
                    indexOrizontal = 0;
                    indexVertical = 2;
                }
            }

            //Se inicia el arma principal
            if (armaprincipal != -1)
            {
                if (armaprincipal > 5)
                {
                    indexOrizontalArmaPrincipal = armaprincipal - 6;
                    indexVerticalArmaPrincipal = 2;
                }
                else
                {
                    indexOrizontalArmaPrincipal = -1;
                    indexVerticalArmaPrincipal = 2;
                }
            }
            else
            {
                indexOrizontalArmaPrincipal = -1;
                indexVerticalArmaPrincipal = 2;
            }

            //Se inicia el arma secundaria
            if (armasecundaria != -1)
            {
                if (armasecundaria > 5)
                {
                    indexOrizontalArmaSecundaria = armasecundaria - 6;
                    indexVerticalArmaSecundaria = 2;
                }
                else
                {
                    indexOrizontalArmaSecundaria = -1;
                    indexVerticalArmaSecundaria = 2;
                }
            }
            else
            {
                indexOrizontalArmaSecundaria = -1;
                indexVerticalArmaSecundaria = 2;
            }
        }


        /// <summary>
        /// Must run before Draw, which uses every texture and font loaded here. Assets are loaded
        /// by name from the "Content" root.
        /// </summary>
        public override void LoadContent()
        {
            //Cargamos los contenidos
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            tienda = content.Load<Texture2D>("TiendaB");
            selectorAzul = content.Load<Texture2D>("SelectorTiendaAzul");
            selectorCandado = content.Load<Texture2D>("SelectorTiendaCandado");
            selectorRojo = content.Load<Texture2D>("SelectorTiendaRojo");
            selectorVerde = content.Load<Texture2D>("SelectorTiendaVerde");
            spriteFontVerde = content.Load<SpriteFont>("fonts/FontVerde");
            spriteFontBlanco = content.Load<SpriteFont>("fonts/FontBlanco");
            spriteFontRojo = content.Load<SpriteFont>("fonts/FontRojo");
            botonA = content.Load<Texture2D>("botonA");
            botonB = content.Load<Texture2D>("botonB");
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The base call receives true for otherScreenHasFocus, whatever value was passed in.
            base.Update(gameTime, true, coveredByOtherScreen);
            
            if (IsActive)
            {
                // This is the only place activeCompra becomes true, so it stays true until B is
                // pressed.
                activeCompra = true;                
            }
            // B closes the shop. The rest of this Update still runs for the current frame after
            // RemoveScreen.
            if (Input.IsPressed(Buttons.B))
            {
                activeCompra = false;
                ScreenManager.RemoveScreen(this);
                pintaRojo = false;
            }

            // The stick moves right (left) only on the frame it crosses 0.5 (-0.5), because xpresion
            // still holds last frame's X. Columns wrap around: 2 → 0.
            if (Input.IsPressed(Buttons.DPadRight) || 
                (Input.GamePadState.ThumbSticks.Left.X > 0.5f && xpresion < 0.5f))
            {
                // Moving the cursor cancels any red blink in progress, so Draw returns to the blue
                // cursor on the next frame.
                pintaRojo = false;
                // Wraps to the left edge. For example, column 2 followed by a move right gives
                // column 0.
                indexOrizontal++;
                if (indexOrizontal > 2)
                {
                    indexOrizontal = 0;
                }
                
                // A new cue is played on every cursor move.
                sonidoSelectorCasillasCompra = ZSurvivalsGame.soundBank.GetCue("selectorCasillasCompra");
                sonidoSelectorCasillasCompra.Play();
            }

            if(Input.IsPressed (Buttons.DPadLeft) || 
                (Input.GamePadState.ThumbSticks.Left.X < -0.5f && xpresion > -0.5f))
            {
                pintaRojo = false;
                // Wraps to the right edge. For example, column 0 followed by a move left gives
                // column 2.
                indexOrizontal--;
                if (indexOrizontal < 0)
                {
                    indexOrizontal = 2;
                }
                
                sonidoSelectorCasillasCompra = ZSurvivalsGame.soundBank.GetCue("selectorCasillasCompra");
                sonidoSelectorCasillasCompra.Play();
            }      


            // Stored after both direction checks, so the next frame compares its stick value
            // against this frame's.
            ypresion = Input.GamePadState.ThumbSticks.Left.Y;
            xpresion = Input.GamePadState.ThumbSticks.Left.X;            

            // Re-read every frame so the markers follow weapon changes made elsewhere. A purchase
            // further down in this Update only shows up here on the next Update.
            armaprincipal = (int)DatoGeneralesStaticos.ArmaPrincipal;
            armasecundaria = (int)DatoGeneralesStaticos.ArmaSecundaria;

            if (armaprincipal > 5)
            { 
                indexOrizontalArmaPrincipal = armaprincipal - 6;
                indexVerticalArmaPrincipal = 2;
            }
            else
            {
                // Only the column is reset to −1. The row stays at 2 from the constructor.
                indexOrizontalArmaPrincipal = -1;
            }

            if (armasecundaria > 5)
            { 
                indexOrizontalArmaSecundaria = armasecundaria - 6;
                indexVerticalArmaSecundaria = 2;
            }
            else
            {
                indexOrizontalArmaSecundaria = -1;
            }

            #region Compra de elementos del menú

            // Selects the purchase case. The three cases run the same flow and differ only in the
            // weapon type (GunB, Minigun, Laser) and the lock slot (0, 1, 2).
            descripcion = indexOrizontal;
                // A is the only input that spends money. Every path below ends with either the
                // success sound or pintaRojo plus the failure sound.
                if(Input.IsPressed(Buttons.A))
                {
                    switch(descripcion)
                    {
                        //Compramos el arma grande de las generales
                        case 0:                            

                            // The column is not held in either slot, so A tries to buy the weapon.
                            if (indexOrizontal != indexOrizontalArmaPrincipal && indexOrizontal != indexOrizontalArmaSecundaria)
                            {
                                // A lock entry of 0 allows the purchase. Any other value fails.
                                if (DatoGeneralesStaticos.armasBloqueadas[0] == 0)
                                {
                                    // For example, with 500 money and a price of 300, the weapon
                                    // is bought and 200 remains. With 250 money, the purchase
                                    // fails and nothing changes.
                                    if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.GunB])
                                    {
                                        DatoGeneralesStaticos.ArmaActual = tiposArmasGenerales.GunB;
                                        //Preguntamos si lleva principal o no para añadirlo en una parte o en otra
                                        if (DatoGeneralesStaticos.llevaArmaPrincipal && DatoGeneralesStaticos.ArmaSecundaria != tiposArmasGenerales.ninguna)
                                        {
                                            DatoGeneralesStaticos.ArmaPrincipal = DatoGeneralesStaticos.ArmaActual;
                                            // A new weapon always starts with full ammo, the value
                                            // recargaMunicionBalas holds for that type.
                                            DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.GunB];
                                            // Signals that the player's weapons changed. This code
                                            // only sets the flag.
                                            DatoGeneralesStaticos.actualizaArmasJugador = true;
                                        }
                                        else
                                        {
                                            DatoGeneralesStaticos.ArmaSecundaria = DatoGeneralesStaticos.ArmaActual;
                                            DatoGeneralesStaticos.municionArmaSecundaria = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.GunB];
                                            DatoGeneralesStaticos.actualizaArmasJugador = true;
                                        }

                                        // The weapon price is charged once, after the slot has
                                        // been filled.
                                        DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.GunB];

                                        sonidoEquipamientoCompra = ZSurvivalsGame.soundBank.GetCue("equipamientoCompra");
                                        sonidoEquipamientoCompra.Play();
                                    }
                                    else
                                    {
                                        // A locked weapon or too little money both start the red
                                        // blink in Draw and play the failure sound.
                                        pintaRojo = true;

                                        sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                        sonidoFalloCompra.Play();
                                    }
                                }
                                else
                                {
                                    pintaRojo = true;

                                    sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                    sonidoFalloCompra.Play();
                                }
                            }
                            //Si está el arma en alguna de las dos partes
                            else
                            {
                                
                                // Money is checked before fullness. A full weapon fails whether or
                                // not the player can afford the ammo, and nothing is charged
                                // either way.
                                if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.GunB])
                                {
                                    //Compruebo que no está ya la munición para comprar
                                    if (indexOrizontal == indexOrizontalArmaPrincipal)
                                    {
                                        // The refill sets ammo to the maximum for this weapon type
                                        // and charges the ammo price. For example, 12 of 30 rounds
                                        // becomes 30.
                                        if (DatoGeneralesStaticos.municionArmaPrincipal < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.GunB])
                                        {
                                            DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.GunB];
                                            DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.GunB];

                                            sonidoEquipamientoCompra = ZSurvivalsGame.soundBank.GetCue("equipamientoCompra");
                                            sonidoEquipamientoCompra.Play();
                                        }
                                        else
                                        {
                                            pintaRojo = true;

                                            sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                            sonidoFalloCompra.Play();
                                        }
                                    }
                                    else
                                    {
                                        if (DatoGeneralesStaticos.municionArmaSecundaria < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.GunB])
                                        {
                                            DatoGeneralesStaticos.municionArmaSecundaria =DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.GunB];
                                            DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.GunB];

                                            sonidoEquipamientoCompra = ZSurvivalsGame.soundBank.GetCue("equipamientoCompra");
                                            sonidoEquipamientoCompra.Play();
                                        }
                                        else
                                        {
                                            pintaRojo = true;

                                            sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                            sonidoFalloCompra.Play();
                                        }
                                    }
                                }
                                else
                                {
                                    pintaRojo = true;

                                    sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                    sonidoFalloCompra.Play();
                                }
                            }

                            break;

                        //Compramos el arma grande de las generales
                        case 1:

                            // Same flow as column 0, for Minigun with lock slot 1.
                            if (indexOrizontal != indexOrizontalArmaPrincipal && indexOrizontal != indexOrizontalArmaSecundaria)
                            {
                                if (DatoGeneralesStaticos.armasBloqueadas[1] == 0)
                                {
                                    if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Minigun])
                                    {
                                        DatoGeneralesStaticos.ArmaActual = tiposArmasGenerales.Minigun;
                                        //Preguntamos si lleva principal o no para añadirlo en una parte o en otra
                                        if (DatoGeneralesStaticos.llevaArmaPrincipal && DatoGeneralesStaticos.ArmaSecundaria != tiposArmasGenerales.ninguna)
                                        {
                                            DatoGeneralesStaticos.ArmaPrincipal = DatoGeneralesStaticos.ArmaActual;
                                            DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Minigun];
                                            DatoGeneralesStaticos.actualizaArmasJugador = true;
                                        }
                                        else
                                        {
                                            DatoGeneralesStaticos.ArmaSecundaria = DatoGeneralesStaticos.ArmaActual;
                                            DatoGeneralesStaticos.municionArmaSecundaria = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Minigun];
                                            DatoGeneralesStaticos.actualizaArmasJugador = true;
                                        }

                                        DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Minigun];

                                        sonidoEquipamientoCompra = ZSurvivalsGame.soundBank.GetCue("equipamientoCompra");
                                        sonidoEquipamientoCompra.Play();
                                    }
                                    else
                                    {
                                        pintaRojo = true;

                                        sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                        sonidoFalloCompra.Play();
                                    }
                                }
                                else
                                {
                                    pintaRojo = true;

                                    sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                    sonidoFalloCompra.Play();
                                }
                            }
                            //Si está el arma en alguna de las dos partes
                            else
                            {

                                // Refill for a held Minigun: the money check comes first, then the
                                // slot is filled to its maximum only if it is below it.
                                if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Minigun])
                                {
                                    //Compruebo que no está ya la munición para comprar
                                    if (indexOrizontal == indexOrizontalArmaPrincipal)
                                    {
                                        if (DatoGeneralesStaticos.municionArmaPrincipal < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Minigun])
                                        {
                                            DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Minigun];
                                            DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Minigun];

                                            sonidoEquipamientoCompra = ZSurvivalsGame.soundBank.GetCue("equipamientoCompra");
                                            sonidoEquipamientoCompra.Play();
                                        }
                                        else
                                        {
                                            pintaRojo = true;

                                            sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                            sonidoFalloCompra.Play();
                                        }
                                    }
                                    else
                                    {
                                        if (DatoGeneralesStaticos.municionArmaSecundaria < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Minigun])
                                        {
                                            DatoGeneralesStaticos.municionArmaSecundaria = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Minigun];
                                            DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Minigun];

                                            sonidoEquipamientoCompra = ZSurvivalsGame.soundBank.GetCue("equipamientoCompra");
                                            sonidoEquipamientoCompra.Play();
                                        }
                                        else
                                        {
                                            pintaRojo = true;

                                            sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                            sonidoFalloCompra.Play();
                                        }
                                    }
                                }
                                else
                                {
                                    pintaRojo = true;

                                    sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                    sonidoFalloCompra.Play();
                                }
                            }

                        break;

                        //Compramos el arma grande de las generales
                        case 2:

                            // Same flow as column 0, for Laser with lock slot 2.
                            if (indexOrizontal != indexOrizontalArmaPrincipal && indexOrizontal != indexOrizontalArmaSecundaria)
                            {
                                if (DatoGeneralesStaticos.armasBloqueadas[2] == 0)
                                {
                                    if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Laser])
                                    {
                                        DatoGeneralesStaticos.ArmaActual = tiposArmasGenerales.Laser;
                                        //Preguntamos si lleva principal o no para añadirlo en una parte o en otra
                                        if (DatoGeneralesStaticos.llevaArmaPrincipal && DatoGeneralesStaticos.ArmaSecundaria != tiposArmasGenerales.ninguna)
                                        {
                                            DatoGeneralesStaticos.ArmaPrincipal = DatoGeneralesStaticos.ArmaActual;
                                            DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Laser];
                                            DatoGeneralesStaticos.actualizaArmasJugador = true;
                                        }
                                        else
                                        {
                                            DatoGeneralesStaticos.ArmaSecundaria = DatoGeneralesStaticos.ArmaActual;
                                            DatoGeneralesStaticos.municionArmaSecundaria = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Laser];
                                            DatoGeneralesStaticos.actualizaArmasJugador = true;
                                        }

                                        DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Laser];

                                        sonidoEquipamientoCompra = ZSurvivalsGame.soundBank.GetCue("equipamientoCompra");
                                        sonidoEquipamientoCompra.Play();
                                    }
                                    else
                                    {
                                        pintaRojo = true;

                                        sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                        sonidoFalloCompra.Play();
                                    }
                                }
                                else
                                {
                                    pintaRojo = true;

                                    sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                    sonidoFalloCompra.Play();
                                }
                            }
                            //Si está el arma en alguna de las dos partes
                            else
                            {

                                // Refill for a held Laser: the money check comes first, then the
                                // slot is filled to its maximum only if it is below it.
                                if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Laser])
                                {
                                    //Compruebo que no está ya la munición para comprar
                                    if (indexOrizontal == indexOrizontalArmaPrincipal)
                                    {
                                        if (DatoGeneralesStaticos.municionArmaPrincipal < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Laser])
                                        {
                                            DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Laser];
                                            DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Laser];

                                            sonidoEquipamientoCompra = ZSurvivalsGame.soundBank.GetCue("equipamientoCompra");
                                            sonidoEquipamientoCompra.Play();
                                        }
                                        else
                                        {
                                            pintaRojo = true;

                                            sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                            sonidoFalloCompra.Play();
                                        }
                                    }
                                    else
                                    {
                                        if (DatoGeneralesStaticos.municionArmaSecundaria < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Laser])
                                        {
                                            DatoGeneralesStaticos.municionArmaSecundaria = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Laser];
                                            DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Laser];

                                            sonidoEquipamientoCompra = ZSurvivalsGame.soundBank.GetCue("equipamientoCompra");
                                            sonidoEquipamientoCompra.Play();
                                        }
                                        else
                                        {
                                            pintaRojo = true;

                                            sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                            sonidoFalloCompra.Play();
                                        }
                                    }
                                }
                                else
                                {
                                    pintaRojo = true;

                                    sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                    sonidoFalloCompra.Play();
                                }
                            }

                        break;
                    }                   
                }

            #endregion
        }

        public override void Draw(GameTime gameTime)
        {
            // Everything is drawn in a single batch, and the order of the calls sets the layering:
            // background, prices, locks, green markers, cursor, buttons, money, description.
            ScreenManager.SpriteBatch.Begin();

            // The background is stretched to a fixed 1280×720 regardless of the back-buffer size.
            ScreenManager.SpriteBatch.Draw(tienda, new Rectangle(0, 0, 1280, 720), Color.White);

            //Mensajes de los precios de cada elemento
            //Pintamos todos los precios de las armas comprables
            #region Armas
            ScreenManager.SpriteBatch.DrawString(
                spriteFontVerde, DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.GunB].ToString(),
                new Vector2(128+66, 393+37), Color.White);
            // The price x positions 194, 450 and 706 are 256 apart, the same spacing as offsetX,
            // so each price sits inside its column. Weapon prices are at y 430 and ammo prices
            // below them at y 474.
            ScreenManager.SpriteBatch.DrawString(
                spriteFontVerde, DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Minigun].ToString(),
                new Vector2(128 + 322, 393 + 37), Color.White);
            ScreenManager.SpriteBatch.DrawString(
                spriteFontVerde, DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Laser].ToString(),
                new Vector2(128 + 578, 393 + 37), Color.White);
            #endregion

            //Pintamos todos los precios de la munición de cada arma
            #region Balas
            ScreenManager.SpriteBatch.DrawString(
                spriteFontVerde, DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.GunB].ToString(),
                new Vector2(128 + 66, 437 + 37), Color.White);
            ScreenManager.SpriteBatch.DrawString(
                spriteFontVerde, DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Minigun].ToString(),
                new Vector2(128 + 322, 437 + 37), Color.White);
            ScreenManager.SpriteBatch.DrawString(
                spriteFontVerde, DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Laser].ToString(),
                new Vector2(128 + 578, 437 + 37), Color.White);
            #endregion

            //Candados armas principales
            #region Pintamos Candados
            if (DatoGeneralesStaticos.armasBloqueadas[0] == 1)
            {
                // A lock is drawn when the entry is 1. The rectangles match the row-2 cursor cells
                // for columns 0, 1 and 2.
                ScreenManager.SpriteBatch.Draw(selectorCandado, new Rectangle(128, 424, 252, 176), Color.White);
            }
            if (DatoGeneralesStaticos.armasBloqueadas[1] == 1)
            {
                ScreenManager.SpriteBatch.Draw(selectorCandado, new Rectangle(384, 424, 252, 176), Color.White);
            }
            if (DatoGeneralesStaticos.armasBloqueadas[2] == 1)
            {
                ScreenManager.SpriteBatch.Draw(selectorCandado, new Rectangle(640, 424, 252, 176), Color.White);
            }
            #endregion

            #region Selector Verde
            // Green markers show the columns of held weapons. Draw uses the values Update last
            // read, so a purchase shows its marker one frame later.
            if (armaprincipal > 5 && armaprincipal != -1)
            {
                ScreenManager.SpriteBatch.Draw(selectorVerde,
                    new Rectangle(posicionInicioX + indexOrizontalArmaPrincipal * offsetX,
                        posicionInicioY + indexVerticalArmaPrincipal * offsetY, 252, 176), Color.White);
            }
            if (armasecundaria > 5 && armasecundaria != -1)
            {
                ScreenManager.SpriteBatch.Draw(selectorVerde,
                    new Rectangle(posicionInicioX + indexOrizontalArmaSecundaria * offsetX,
                        posicionInicioY + indexVerticalArmaSecundaria * offsetY, 252, 176), Color.White);
            }
            #endregion

            #region Selector rojo azul
            // When no blink is running, the blink state is re-armed every frame (0.2 s, 3
            // transitions, red phase first) so the next failure starts a full blink.
            if (!pintaRojo)
            {
                tiempo = maximoTiempoEncendido;
                numeroIntermitentes = 3;
                encendidoRojo = true;

                ScreenManager.SpriteBatch.Draw(selectorAzul,
                        new Rectangle(posicionInicioX + indexOrizontal * offsetX,
                            posicionInicioY + indexVertical * offsetY, 252, 176), Color.White);
            }
            else
            {
                //Parpadeo
                if (encendidoRojo)
                {
                    // Blink trace: red 0.2 s, off 0.2 s, and so on, with the count going 3 → 2 → 1
                    // → 0 → −1 at each red-to-off switch. That gives four red flashes and three
                    // off gaps, about 1.4 s in total. The blink then clears pintaRojo and the blue
                    // cursor returns. The timing uses elapsed game time per Draw call.
                    tiempo -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (tiempo < 0.0f)
                    {
                        tiempo = maximoTiempoEncendido;
                        encendidoRojo = !encendidoRojo;
                        numeroIntermitentes--;
                        if (numeroIntermitentes < 0)
                        {
                            numeroIntermitentes = 3;
                            pintaRojo = false;
                        }
                    }

                   

                    // The red cursor is drawn in the same cell as the blue one, including on the
                    // frame its phase ends.
                    ScreenManager.SpriteBatch.Draw(selectorRojo,
                        new Rectangle(posicionInicioX + indexOrizontal * offsetX,
                            posicionInicioY + indexVertical * offsetY, 252, 176), Color.White);
                }
                else
                {
                    // During an off phase no cursor is drawn. Only the countdown runs, and it
                    // switches back to a red phase without touching the count.
                    tiempo -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (tiempo < 0.0f)
                    {
                        tiempo = maximoTiempoEncendido;
                        encendidoRojo = !encendidoRojo;
                    }
                }
            }
            #endregion

            #region Pintamos Teclas Buy y Back
            // Button hints: each label starts 4 px to the right of its 32 px icon.
            ScreenManager.SpriteBatch.Draw(botonA, new Rectangle(940, 460, 32, 32), Color.White);
            ScreenManager.SpriteBatch.DrawString(
                spriteFontVerde, "BUY",
                new Vector2(940 + 32 + 4, 460), Color.White);

            ScreenManager.SpriteBatch.Draw(botonB, new Rectangle(940, 520, 32, 32), Color.White);
            ScreenManager.SpriteBatch.DrawString(
                spriteFontVerde, "BACK",
                new Vector2(940 + 32 + 4, 520), Color.White);   

            #endregion

            #region Dinero
            // Money is read directly from the shared state, so a purchase made in this frame's
            // Update already shows here.
            ScreenManager.SpriteBatch.DrawString(
                spriteFontBlanco, "$ " + DatoGeneralesStaticos.dineroJugador,
                new Vector2(140, 610), Color.White);
            #endregion

            #region Descripcion arma y balas
            // A not-held column shows its description, looked up by column index 0 to 2.
            if (indexOrizontal != indexOrizontalArmaPrincipal && indexOrizontal != indexOrizontalArmaSecundaria)
            {
                ScreenManager.SpriteBatch.DrawString(
                    spriteFontBlanco, DatoGeneralesStaticos.descripcionMenuCompraExpecial[indexOrizontal],
                    new Vector2(540, 610), Color.White);
            }

            // For a held primary weapon, "Full" is shown in red when its ammo equals the maximum,
            // and "Ammo" otherwise, 108 px left of the description position. Here
            // recargaMunicionBalas is indexed by the weapon value, not the column.
            if(indexOrizontal == indexOrizontalArmaPrincipal && armaprincipal != -1)
            {
                if (DatoGeneralesStaticos.municionArmaPrincipal == DatoGeneralesStaticos.recargaMunicionBalas[armaprincipal])
                {
                    ScreenManager.SpriteBatch.DrawString(
                            spriteFontBlanco, "Full",
                            new Vector2(540 - 108, 610), Color.Red);
                }
                else
                {
                    ScreenManager.SpriteBatch.DrawString(
                        spriteFontBlanco, "Ammo",
                        new Vector2(540 - 108, 610), Color.White);
                }
            }

            // Same for the secondary slot. If both slots hold the same column, both labels are
            // drawn at the same spot.
            if (indexOrizontal == indexOrizontalArmaSecundaria && armasecundaria != -1)
            {
                if (DatoGeneralesStaticos.municionArmaSecundaria == DatoGeneralesStaticos.recargaMunicionBalas[armasecundaria])
                {
                    ScreenManager.SpriteBatch.DrawString(
                            spriteFontBlanco, "Full",
                            new Vector2(540 - 108, 610), Color.Red);
                }
                else
                {
                    ScreenManager.SpriteBatch.DrawString(
                        spriteFontBlanco, "Ammo",
                        new Vector2(540 - 108, 610), Color.White);
                }
            }
            #endregion



            // Ends the batch opened at the start of Draw. Every call above is submitted here.
            ScreenManager.SpriteBatch.End();

        }
    }
}
