/*
 * Runs a popup shop screen in which the player moves a cursor over a grid of cells with a gamepad
 * and spends DatoGeneralesStaticos.dineroJugador on weapons, ammunition refills and equipment, all
 * kept in the static DatoGeneralesStaticos store. The constructor, and then every Update, map the
 * held principal and secondary weapon values onto grid cells. Pressing A on one of those cells
 * then refills ammunition instead of buying the weapon again. Update moves the cursor, handles the
 * purchase and sets pintaRojo when a purchase is refused. Draw reads that flag to blink a red
 * selector for a fixed number of cycles before returning to the blue one. Draw also prints every
 * price, the balance and a description for the selected cell, and pressing B removes the screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _meldaLor
{
    /// <summary>
    /// Shop grid of three rows: rows 0 and 1 have four cells each (columns 0–3), and row 2 has
    /// three (columns 0–2), giving cells 0 to 10. Update owns the cursor and purchase logic, while
    /// Draw renders the grid from the same indices and runs the red blink timer. The two methods
    /// communicate only through the fields below.
    /// </summary>
    class MenuCompraArmas: NetworkStateManagement.GameScreen
    {
        //Texturas fijas
        Texture2D tienda;
        /// <summary>
        /// Selector frames are all drawn at 252 by 176 pixels. Blue marks the cursor, red replaces
        /// it while a refused purchase blinks, and green marks the cells of the weapons currently
        /// held.
        /// </summary>
        Texture2D selectorAzul;
        Texture2D selectorRojo;
        Texture2D selectorVerde;
        Texture2D selectorCandado;
        /// <summary>
        /// Seconds left in the current blink phase, counted down inside Draw while pintaRojo is
        /// set. It starts at 0.5, but every Draw with pintaRojo false sets it to
        /// maximoTiempoEncendido, so a blink phase normally lasts 0.2 s.
        /// </summary>
        public float tiempo = 0.5f;                    //Tiempo que se mantendrá el color rojo encendido
        /// <summary>
        /// Selects the on phase, where the red selector is drawn, or the off phase, where nothing
        /// marks the cursor at all. It flips each time tiempo drops below zero and is forced back
        /// to true whenever pintaRojo is false.
        /// </summary>
        public bool encendidoRojo = true;              //Encendido color rojo
        /// <summary>
        /// Length in seconds of every blink phase, both on and off. Draw restores tiempo to this
        /// value at the end of each phase and on every frame without a refusal.
        /// </summary>
        public const float maximoTiempoEncendido = 0.2f; //Valor inicial para tiempo

        /// <summary>
        /// Counts down once at the end of each on phase, and the blink stops when it drops below
        /// zero. Starting from 3, the red selector therefore shows four times with three gaps
        /// between them, about 1.4 s in total at 0.2 s per phase.
        /// </summary>
        public int numeroIntermitentes = 3;            //Número de ciclos en vez de usar tiempo;

        /// <summary>
        /// Created on the first LoadContent call and reused afterwards, so repeated loads do not
        /// build a second manager.
        /// </summary>
        private ContentManager content;
        //Posición de inicio de los elementos
        int posicionInicioX = 128;
        /// <summary>
        /// Top-left corner of cell (0,0) in pixels. A cell at column c and row r is drawn at (128 +
        /// 256c, 64 + 180r); for example, column 2, row 1 lands at (640, 244). The 256 and 180
        /// steps are 4 pixels wider than the 252 by 176 selector, which leaves a gap between
        /// neighbouring cells.
        /// </summary>
        int posicionInicioY = 64; 
        int offsetX = 256;
        int offsetY = 180;
        /// <summary>
        /// Cursor column (0–3) and row (0–2). Navigation wraps so that row 2 only reaches columns
        /// 0–2 and column 3 only reaches rows 0–1. As a result, column 3 of row 2 is never reached
        /// and descripcion stays between 0 and 10.
        /// </summary>
        int indexOrizontal = 0;
        int indexVertical = 0;
        //La posición actual del index del arma principal, para indicar en cada índice con los elementos azules y hacer solo una vez las acciones
        int indexOrizontalArmaPrincipal = 0;
        /// <summary>
        /// A weapon value v from 0 to 3 maps to column v of row 0, and a value of 4 or 5 maps to
        /// column v − 4 of row 1; value 5, for instance, lands on column 1, row 1. A column of −1
        /// matches no cell, so a marker set to −1 never equals the cursor.
        /// </summary>
        int indexVerticalArmaPrincipal = 0;
        //La posición actual del index del arma secundaria, para indicar en cada índice con los elementos azules y hacer solo una vez las acciones
        int indexOrizontalArmaSecundaria = 0;
        /// <summary>
        /// Same mapping as the principal marker, fed from armasecundaria. When both weapons map to
        /// one cell, the two markers coincide and the principal takes precedence in the purchase
        /// logic.
        /// </summary>
        int indexVerticalArmaSecundaria = 0;

        /// <summary>
        /// Left stick Y and X from the previous Update. A stick move counts only on the frame it
        /// crosses ±0.5, so holding the stick moves the cursor one cell instead of one cell per
        /// frame.
        /// </summary>
        float ypresion;
        float xpresion;

        /// <summary>
        /// Integer copies of the held weapon types, re-read on every Update. Only values 0–5 get a
        /// green marker in Draw, and a value of −1 is skipped by the ammo status text as well.
        /// </summary>
        int armaprincipal;       //Valor del arma principal
        int armasecundaria;      //Valor del arma secundaria
        
        SpriteFont spriteFontVerde; //Para el texto del precio de los artículos
        SpriteFont spriteFontBlanco; //Para el texto de las descripciones

        /// <summary>
        /// Being static, it is shared by every instance and can be read without a reference to the
        /// screen. Update sets it on each active frame and clears it only when B closes the menu.
        /// </summary>
        public static bool activeCompra = false;        //Indica si está activo el menú de compra
        /// <summary>
        /// Linear cell index indexOrizontal + indexVertical × 4; column 2, row 1 gives 6, and
        /// column 2, row 2 gives 10. The same number picks the switch case in Update and the entry
        /// of descripcionMenuCompra shown in Draw.
        /// </summary>
        int descripcion;                        //Indica el índice a mostrar la descripción del menú de compra
        SpriteFont spriteFontRojo;              //Fuente para el estado del pintado rojo
        Texture2D botonA;                       //Para imprimir el botón A
        Texture2D botonB;                       //Para imprimir el botón B

        /// <summary>
        /// Raised by Update on every refused purchase. It is cleared by any cursor move, by B, and
        /// by Draw once the blink cycles run out. While it is false, Draw shows the blue selector.
        /// </summary>
        public bool pintaRojo = false;            //indica si se tiene que imprimir el color rojo

        /// <summary>
        /// Each cue is reassigned from soundBank.GetCue right before Play, because an XACT Cue
        /// plays only once. Keeping them in fields holds only the latest cue of each kind.
        /// </summary>
        Cue sonidoFalloCompra;                     //Sonido de que no se tienen los puntos para la compra
        Cue sonidoSelectorCasillasCompra;          //Sonido de cambiar de casilla en el menu de compra
        Cue sonidoEquipamientoCompra;              //Sonido si se realizó la compra

        /// <summary>
        /// Reads the held weapons once, so the cursor and the green markers are placed before the
        /// first Update. The cursor starts on the principal weapon's cell when llevaArmaPrincipal
        /// is set, and otherwise on the secondary weapon's cell.
        /// </summary>
        public MenuCompraArmas()
        {
            // Tells the screen manager that this screen is a popup layered over the screen beneath
            // it, rather than a full replacement.
            IsPopup = true;

            //Obtiene los valores de las armas actuales
            armaprincipal = (int)DatoGeneralesStaticos.ArmaPrincipal;
            armasecundaria = (int)DatoGeneralesStaticos.ArmaSecundaria;
            // The cursor follows whichever slot llevaArmaPrincipal selects. A value of −1, or 6
            // and above, in that slot puts the cursor on the first cell instead.
            if (DatoGeneralesStaticos.llevaArmaPrincipal)
            {

                if ((armaprincipal != -1) && (armaprincipal < 6))
                {
                    // Values 4 and 5 fall into row 1: value 4 gives column 0 and value 5 gives
                    // column 1. Values 0–3 keep their value as the column in row 0.
                    if (armaprincipal > 3)
                    {
                        indexOrizontal = armaprincipal - 4;
                        indexVertical = 1;
                    }
                    else
                    {
                        indexOrizontal = armaprincipal;
                        indexVertical = 0;
                    }
                }
                else
                {
                    // The cursor can only ever start in row 0 or row 1, so the wrap rules in
                    // Update begin from a valid cell.
                    indexOrizontal = 0;
                    indexVertical = 0;
                }
            }
            else
            {
                // Taken when llevaArmaPrincipal is false; the secondary weapon decides the start
                // cell using the same value-to-cell mapping.
                if ((armasecundaria != -1) && (armasecundaria < 6))
                {
                    if (armasecundaria > 3)
                    {
                        indexOrizontal = armasecundaria - 4;
                        indexVertical = 1;
                    }
                    else
                    {
                        indexOrizontal = armasecundaria;
                        indexVertical = 0;
                    }
                }
                else
                {
                    indexOrizontal = 0;
                    indexVertical = 0;
                }
            }
            // Unlike the cursor, a marker for a value of 6 or more is set to column −1, so no cell
            // compares equal to it. A value of −1 falls into the inner else branch and also yields
            // column −1.
            if (armaprincipal < 6)
            {
                if (armaprincipal > 3)
                {
                    indexOrizontalArmaPrincipal = armaprincipal - 4;
                    indexVerticalArmaPrincipal = 1;
                }
                else
                {
                    indexOrizontalArmaPrincipal = armaprincipal;
                    indexVerticalArmaPrincipal = 0;
                }
            }
            else
            {
                indexOrizontalArmaPrincipal = -1;
                indexVerticalArmaPrincipal = 0;
            }

            // Same marker rule for the secondary weapon, so a missing secondary (−1) or a value of
            // 6 or more leaves no cell treated as its refill cell.
            if (armasecundaria < 6)
            {
                if (armasecundaria > 3)
                {
                    indexOrizontalArmaSecundaria = armasecundaria - 4;
                    indexVerticalArmaSecundaria = 1;
                }
                else
                {
                    indexOrizontalArmaSecundaria = armasecundaria;
                    indexVerticalArmaSecundaria = 0;
                }
            }
            else
            {
                indexOrizontalArmaSecundaria = -1;
                indexVerticalArmaSecundaria = 0;
            }
        }

        /// <summary>
        /// Loads the background, the selector frames, the fonts and the two button icons from the
        /// "Content" folder through this screen's own ContentManager. It must run before Draw,
        /// since every texture and font used there is assigned here.
        /// </summary>
        public override void LoadContent()
        {
            if (content == null)
            {
                // Built from the game's service provider on the first call only; later calls reuse
                // it.
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            // Background drawn full-screen behind the grid and all text.
            tienda = content.Load<Texture2D>("TiendaA");
            selectorAzul = content.Load<Texture2D>("SelectorTiendaAzul");
            selectorCandado = content.Load<Texture2D>("SelectorTiendaCandado");
            selectorRojo = content.Load<Texture2D>("SelectorTiendaRojo");
            selectorVerde = content.Load<Texture2D>("SelectorTiendaVerde");

            // The green font draws the prices and button labels, and the white one draws the
            // balance and the description line.
            spriteFontVerde = content.Load<SpriteFont>("fonts/FontVerde");
            spriteFontBlanco = content.Load<SpriteFont>("fonts/FontBlanco");
            spriteFontRojo = content.Load<SpriteFont>("fonts/FontRojo");

            // Icons shown next to the "BUY" and "BACK" labels at the bottom right.
            botonA = content.Load<Texture2D>("botonA");
            botonB = content.Load<Texture2D>("botonB");
        }

        /// <summary>
        /// Handles each frame's input in a fixed order: B closes the menu, four directions move the
        /// cursor, the weapon markers are refreshed, and then A attempts a purchase on the cell the
        /// cursor ends on. The refresh must come before the purchase, because the purchase compares
        /// the cursor with the marker indices to choose between a refill and a new weapon.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The base update always receives true for otherScreenHasFocus, whatever the caller
            // passed; coveredByOtherScreen is forwarded unchanged.
            base.Update(gameTime, true, coveredByOtherScreen);

            // Set again on every frame in which the screen is active, not only once.
            if (IsActive)
            {
                activeCompra = true;
            }
            //Sale elmenú con el botón B
            if (Input.IsPressed(Buttons.B))
            {
                // Removing the screen does not return from this method, so the movement and A
                // checks below still run for the current frame.
                activeCompra = false;
                ScreenManager.RemoveScreen(this);
                // Clearing the flag drops any blink in progress along with the screen.
                pintaRojo = false;
            }

            //Si se presiona hacia abajo se resetea el rojo para mostrrar donde está el índice actual y esperar una nueva acción
            if ((Input.IsPressed(Buttons.DPadDown) || (Input.GamePadState.ThumbSticks.Left.Y < -0.5f && ypresion > -0.5f)))
            {
                // Moving down wraps within the column. Column 3 only has rows 0–1, so from row 1
                // it returns to row 0, while columns 0–2 cycle through rows 0, 1 and 2. Each move
                // clears pintaRojo, cancelling a blink so Draw shows the blue selector at the new
                // cell.
                pintaRojo = false;
                indexVertical++;
                if (indexOrizontal == 3)
                {
                    if (indexVertical > 1)
                    {
                        indexVertical = 0;
                    }
                }
                else
                {
                    if (indexVertical > 2)
                    {
                        indexVertical = 0;
                    }
                }
                // A fresh cue is fetched and played for each direction handled, so a diagonal
                // input in one frame plays the move sound twice.
                sonidoSelectorCasillasCompra = ZSurvivalsGame.soundBank.GetCue("selectorCasillasCompra");
                sonidoSelectorCasillasCompra.Play();
            }
            //Si se presiona hacia arriba se resetea el rojo para mostrrar donde está el índice actual y esperar una nueva acción
            if ((Input.IsPressed(Buttons.DPadUp) || (Input.GamePadState.ThumbSticks.Left.Y > 0.5f && ypresion < 0.5f)))
            {
                // Moving up wraps the other way: from row 0 it goes to row 1 in column 3 and to
                // row 2 in the other columns.
                pintaRojo = false;
                indexVertical--;
                if (indexOrizontal == 3)
                {
                    if (indexVertical < 0)
                    {
                        indexVertical = 1;
                    }
                }
                else
                {
                    if (indexVertical < 0)
                    {
                        indexVertical = 2;
                    }
                }
                sonidoSelectorCasillasCompra = ZSurvivalsGame.soundBank.GetCue("selectorCasillasCompra");
                sonidoSelectorCasillasCompra.Play();
            }
            //Si se presiona hacia la derecha se resetea el rojo para mostrrar donde está el índice actual y esperar una nueva acción
            if ((Input.IsPressed(Buttons.DPadRight) || (Input.GamePadState.ThumbSticks.Left.X > 0.5f && xpresion < 0.5f)))
            {
                // Row 2 has three cells, so moving right past column 2 returns to column 0 there,
                // while rows 0 and 1 wrap after column 3. The check uses the row after any
                // vertical move made earlier in this frame, so a diagonal input still ends on an
                // existing cell.
                pintaRojo = false;
                indexOrizontal++;
                if (indexVertical == 2)
                {
                    if (indexOrizontal > 2)
                    {
                        indexOrizontal = 0;
                    }
                }
                else
                {
                    if (indexOrizontal > 3)
                    {
                        indexOrizontal = 0;
                    }
                }
                sonidoSelectorCasillasCompra = ZSurvivalsGame.soundBank.GetCue("selectorCasillasCompra");
                sonidoSelectorCasillasCompra.Play();
            }
            //Si se presiona hacia la izquierda se resetea el rojo para mostrrar donde está el índice actual y esperar una nueva acción
            if ((Input.IsPressed(Buttons.DPadLeft) || (Input.GamePadState.ThumbSticks.Left.X < -0.5f && xpresion > -0.5f)))
            {
                // Moving left from column 0 wraps to column 2 on row 2 and to column 3 on rows 0
                // and 1. Like the other moves, this also cancels a running red blink.
                pintaRojo = false;
                indexOrizontal--;
                if (indexVertical == 2)
                {
                    if (indexOrizontal < 0)
                    {
                        indexOrizontal = 2;
                    }
                }
                else
                {
                    if (indexOrizontal < 0)
                    {
                        indexOrizontal = 3;
                    }
                }
                sonidoSelectorCasillasCompra = ZSurvivalsGame.soundBank.GetCue("selectorCasillasCompra");
                sonidoSelectorCasillasCompra.Play();
            }
            // Stored after all four checks, so the next frame compares against this frame's stick
            // position. The D-pad checks do not depend on these values.
            ypresion = Input.GamePadState.ThumbSticks.Left.Y;
            xpresion = Input.GamePadState.ThumbSticks.Left.X;

            //Obtiene los nuevos valores de las armas
                armaprincipal = (int)DatoGeneralesStaticos.ArmaPrincipal;           
                // Re-reads the weapons every frame, so a purchase made on an earlier frame moves
                // the green markers and changes which cells count as refills. A value of 6 or more
                // skips both branches below and leaves the previous marker indices in place.
                armasecundaria = (int)DatoGeneralesStaticos.ArmaSecundaria;
     
                if (armaprincipal < 6)
                {
                    if (armaprincipal > 3)
                    {
                        indexOrizontalArmaPrincipal = armaprincipal - 4;
                        indexVerticalArmaPrincipal = 1;
                    }
                    else
                    {
                        indexOrizontalArmaPrincipal = armaprincipal;
                        indexVerticalArmaPrincipal = 0;
                    }
                }
                
                // The secondary marker is refreshed with the same mapping, independently of the
                // principal marker.
                if (armasecundaria < 6)
                {
                    if (armasecundaria > 3)
                    {
                        indexOrizontalArmaSecundaria = armasecundaria - 4;
                        indexVerticalArmaSecundaria = 1;
                    }
                    else
                    {
                        indexOrizontalArmaSecundaria = armasecundaria;
                        indexVerticalArmaSecundaria = 0;
                    }
                }
            
            //Indice para mostrar la descripción actual en el menú de compra
            descripcion = indexOrizontal + indexVertical * 4;

            //Se puede realizar la compra del artículo seleccionado
            if(Input.IsPressed(Buttons.A))
            {
                // Cells 0–3 hold the row-0 weapons and cells 4–5 the first two row-1 weapons.
                // Cells 6 and 7 are grenades and the gas mask, and cells 8–10 are the two medkits
                // and the special bomb. Each weapon case either refills ammo or buys the weapon.
                // Every refusal sets pintaRojo and plays the failure sound without touching any
                // stored value.
                switch (descripcion)
                {
                        //Colt
                    case 0:
                        //Si es la principal o secundaria, no se puede comprar para no regalar munición de regalo
                        if ((indexVertical == indexVerticalArmaPrincipal && indexOrizontal == indexOrizontalArmaPrincipal) ||
                            (indexVertical == indexVerticalArmaSecundaria && indexOrizontal == indexOrizontalArmaSecundaria))
                        {
                            //Comprueba puntuación suficiente para recargar la munición
                            if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Colt])
                            {
                                // A refill needs both the money check above, which uses the ammo
                                // price, and the ammo check below. If both markers sit on this
                                // cell, this branch wins and only the principal's ammo is
                                // refilled.
                                if (indexVertical == indexVerticalArmaPrincipal && indexOrizontal == indexOrizontalArmaPrincipal)
                                {
                                    // The refill is refused while ammo is already at or above the
                                    // Colt refill amount, so money is spent only when there is
                                    // room for more rounds.
                                    if (DatoGeneralesStaticos.municionArmaPrincipal < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Colt])
                                    {
                                        // Ammo is set to the full amount rather than increased.
                                        // For example, 4 rounds left with a refill amount of 30
                                        // becomes 30, for the same price however much was left.
                                        DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Colt];
                                        // The charge comes after the refill; for example, a
                                        // balance of 250 with an ammo price of 100 leaves 150.
                                        DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Colt];
                                        sonidoEquipamientoCompra = ZSurvivalsGame.soundBank.GetCue("equipamientoCompra");
                                        sonidoEquipamientoCompra.Play();
                                    }
                                    else
                                    {
                                        // Refused because the principal is already full. The
                                        // balance stays unchanged, and Draw blinks the red
                                        // selector on this cell.
                                        pintaRojo = true;
                                        sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                        sonidoFalloCompra.Play();
                                    }
                                }
                                else
                                {
                                    // Reached only when the cursor matches the secondary marker
                                    // and not the principal one. The same full-or-refill rule then
                                    // applies to municionArmaSecundaria.
                                    if (DatoGeneralesStaticos.municionArmaSecundaria < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Colt])
                                    {
                                        DatoGeneralesStaticos.municionArmaSecundaria = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Colt];
                                        DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Colt];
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
                                // The balance is below the Colt ammo price, so the purchase is
                                // refused before the ammo level is looked at.
                                pintaRojo = true;
                                sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                sonidoFalloCompra.Play();
                            }
                        }
                        else
                        {
                            //Comprueba si tiene suficientes puntos
                            if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Colt])
                            {
                                //Comprueba cual es la primaria y secundaria actual y evalúa donde se pondrá la nueva arma
                                DatoGeneralesStaticos.ArmaActual = tiposArmasGenerales.Colt;
                                // Placement rule: with llevaArmaPrincipal set and a secondary
                                // already held (anything but ninguna), the new weapon replaces the
                                // principal. Otherwise it goes into the secondary slot, replacing
                                // whatever is there; this covers both an empty secondary and
                                // llevaArmaPrincipal being false. ArmaActual is set first and then
                                // copied into the chosen slot.
                                if (DatoGeneralesStaticos.llevaArmaPrincipal && (DatoGeneralesStaticos.ArmaSecundaria != tiposArmasGenerales.ninguna))
                                {
                                    DatoGeneralesStaticos.ArmaPrincipal = DatoGeneralesStaticos.ArmaActual;
                                    // A newly bought weapon always arrives with the full refill
                                    // amount for its type, whatever the slot held before.
                                    DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Colt];
                                    // Raised in both branches after a weapon changes slot; this
                                    // screen only ever sets it.
                                    DatoGeneralesStaticos.actualizaArmasJugador = true;
                                }
                                else
                                {
                                    DatoGeneralesStaticos.ArmaSecundaria = DatoGeneralesStaticos.ArmaActual;
                                    DatoGeneralesStaticos.municionArmaSecundaria = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Colt];
                                    DatoGeneralesStaticos.actualizaArmasJugador = true;
                                }
                                //Actualiza puntos del jugador
                                DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Colt];
                                // The charge uses the weapon price, not the ammo price, and the
                                // success sound plays only after the balance is reduced.
                                sonidoEquipamientoCompra = ZSurvivalsGame.soundBank.GetCue("equipamientoCompra");
                                sonidoEquipamientoCompra.Play();
                            }
                            else
                            {
                                // The balance is below the Colt weapon price; no slot, ammo or
                                // ArmaActual value changes.
                                pintaRojo = true;
                                sonidoFalloCompra = ZSurvivalsGame.soundBank.GetCue("falloCompra");
                                sonidoFalloCompra.Play();
                            }
                        }
                        break;
                        
                        //Gerand
                    case 1:
                        // Cell 1 (column 1, row 0) follows the same refill-or-buy flow as cell 0,
                        // with every price and refill amount taken from the Garand entries.
                        if ((indexVertical == indexVerticalArmaPrincipal && indexOrizontal == indexOrizontalArmaPrincipal) ||
                            (indexVertical == indexVerticalArmaSecundaria && indexOrizontal == indexOrizontalArmaSecundaria))
                        {
                            // The refill path checks the Garand ammo price first, then the ammo
                            // level of whichever slot matches this cell.
                            if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Garand])
                            {
                                if (indexVertical == indexVerticalArmaPrincipal && indexOrizontal == indexOrizontalArmaPrincipal)
                                {
                                    // Refused once the principal holds at least the Garand refill
                                    // amount; otherwise it is topped up to exactly that amount.
                                    if (DatoGeneralesStaticos.municionArmaPrincipal < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Garand])
                                    {
                                        DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Garand];
                                        DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Garand];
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
                                    // Secondary refill for this cell, reached only when the
                                    // principal marker is elsewhere.
                                    if (DatoGeneralesStaticos.municionArmaSecundaria < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Garand])
                                    {
                                        DatoGeneralesStaticos.municionArmaSecundaria = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Garand];
                                        DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Garand];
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
                        else
                        {

                            // Buying needs at least the Garand weapon price; the slot is chosen by
                            // the same rule used for cell 0.
                            if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Garand])
                            {
                                DatoGeneralesStaticos.ArmaActual = tiposArmasGenerales.Garand;
                                // The principal is replaced only while a principal is carried and
                                // a secondary exists; in every other state the secondary slot
                                // receives the weapon.
                                if (DatoGeneralesStaticos.llevaArmaPrincipal && (DatoGeneralesStaticos.ArmaSecundaria != tiposArmasGenerales.ninguna))
                                {
                                    DatoGeneralesStaticos.ArmaPrincipal = DatoGeneralesStaticos.ArmaActual;
                                    DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Garand];
                                    DatoGeneralesStaticos.actualizaArmasJugador = true;
                                }
                                else
                                {
                                    DatoGeneralesStaticos.ArmaSecundaria = DatoGeneralesStaticos.ArmaActual;
                                    DatoGeneralesStaticos.municionArmaSecundaria = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Garand];
                                    DatoGeneralesStaticos.actualizaArmasJugador = true;
                                }
                                //Actualiza puntos
                                DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Garand];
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
                        break;
                        //Sten
                    case 2:
                        // Cell 2 (column 2, row 0) uses the Sten entries for the weapon price, the
                        // ammo price and the refill amount.
                        if ((indexVertical == indexVerticalArmaPrincipal && indexOrizontal == indexOrizontalArmaPrincipal) ||
                            (indexVertical == indexVerticalArmaSecundaria && indexOrizontal == indexOrizontalArmaSecundaria))
                        {
                            if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Sten])
                            {
                                if (indexVertical == indexVerticalArmaPrincipal && indexOrizontal == indexOrizontalArmaPrincipal)
                                {
                                    // As with the other weapons, the ammo level is only
                                    // overwritten when it is below the refill amount, and only
                                    // then is the ammo price charged.
                                    if (DatoGeneralesStaticos.municionArmaPrincipal < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Sten])
                                    {
                                        DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Sten];
                                        DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Sten];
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
                                    if (DatoGeneralesStaticos.municionArmaSecundaria < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Sten])
                                    {
                                        DatoGeneralesStaticos.municionArmaSecundaria = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Sten];
                                        DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Sten];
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
                        else
                        {

                            // Buying the Sten follows the placement rule of cell 0, and the new
                            // weapon comes with a full Sten load.
                            if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Sten])
                            {
                                DatoGeneralesStaticos.ArmaActual = tiposArmasGenerales.Sten;
                                if (DatoGeneralesStaticos.llevaArmaPrincipal && (DatoGeneralesStaticos.ArmaSecundaria != tiposArmasGenerales.ninguna))
                                {
                                    DatoGeneralesStaticos.ArmaPrincipal = DatoGeneralesStaticos.ArmaActual;
                                    DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Sten];
                                    DatoGeneralesStaticos.actualizaArmasJugador = true;
                                }
                                else
                                {
                                    DatoGeneralesStaticos.ArmaSecundaria = DatoGeneralesStaticos.ArmaActual;
                                    DatoGeneralesStaticos.municionArmaSecundaria = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Sten];
                                    DatoGeneralesStaticos.actualizaArmasJugador = true;
                                }
                                //Actualiza puntos
                                DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Sten];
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
                        break;
                        //thompson
                    case 3:
                        // Cell 3 (column 3, row 0) uses the Thompson entries. Column 3 has no
                        // row-2 cell, so this is the last column reached by moving right along row
                        // 0.
                        if ((indexVertical == indexVerticalArmaPrincipal && indexOrizontal == indexOrizontalArmaPrincipal) ||
                            (indexVertical == indexVerticalArmaSecundaria && indexOrizontal == indexOrizontalArmaSecundaria))
                        {
                            if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Thompson])
                            {

                                if (indexVertical == indexVerticalArmaPrincipal && indexOrizontal == indexOrizontalArmaPrincipal)
                                {
                                    // Thompson refill for the principal slot, refused when it is
                                    // already at or above the refill amount.
                                    if (DatoGeneralesStaticos.municionArmaPrincipal < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Thompson])
                                    {
                                        DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Thompson];
                                        DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Thompson];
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
                                    if (DatoGeneralesStaticos.municionArmaSecundaria < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Thompson])
                                    {
                                        DatoGeneralesStaticos.municionArmaSecundaria = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Thompson];
                                        DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Thompson];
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
                        else
                        {

                            // Thompson purchase; the balance must cover its weapon price before
                            // any slot is changed.
                            if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Thompson])
                            {
                                DatoGeneralesStaticos.ArmaActual = tiposArmasGenerales.Thompson;
                                if (DatoGeneralesStaticos.llevaArmaPrincipal && (DatoGeneralesStaticos.ArmaSecundaria != tiposArmasGenerales.ninguna))
                                {
                                    DatoGeneralesStaticos.ArmaPrincipal = DatoGeneralesStaticos.ArmaActual;
                                    DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Thompson];
                                    DatoGeneralesStaticos.actualizaArmasJugador = true;
                                }
                                else
                                {
                                    DatoGeneralesStaticos.ArmaSecundaria = DatoGeneralesStaticos.ArmaActual;
                                    DatoGeneralesStaticos.municionArmaSecundaria = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Thompson];
                                    DatoGeneralesStaticos.actualizaArmasJugador = true;
                                }
                                //Actualiza puntos
                                DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Thompson];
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
                        break;
                        //m18
                    case 4:
                        // Cell 4 (column 0, row 1) is the first cell whose marker comes from a
                        // weapon value above 3: value 4 minus 4 gives column 0 of row 1. It uses
                        // the M18 entries.
                        if ((indexVertical == indexVerticalArmaPrincipal && indexOrizontal == indexOrizontalArmaPrincipal) ||
                            (indexVertical == indexVerticalArmaSecundaria && indexOrizontal == indexOrizontalArmaSecundaria))
                        {
                            if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.M18])
                            {

                                if (indexVertical == indexVerticalArmaPrincipal && indexOrizontal == indexOrizontalArmaPrincipal)
                                {
                                    // M18 refill for the principal slot; a full or overfull
                                    // magazine makes the purchase fail with the red blink.
                                    if (DatoGeneralesStaticos.municionArmaPrincipal < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.M18])
                                    {
                                        DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.M18];
                                        DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.M18];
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
                                    if (DatoGeneralesStaticos.municionArmaSecundaria < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.M18])
                                    {
                                        DatoGeneralesStaticos.municionArmaSecundaria = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.M18];
                                        DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.M18];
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
                        else
                        {

                            // M18 purchase, placed by the same principal-or-secondary rule as the
                            // other weapons.
                            if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.M18])
                            {
                                DatoGeneralesStaticos.ArmaActual = tiposArmasGenerales.M18;
                                if (DatoGeneralesStaticos.llevaArmaPrincipal && (DatoGeneralesStaticos.ArmaSecundaria != tiposArmasGenerales.ninguna))
                                {
                                    DatoGeneralesStaticos.ArmaPrincipal = DatoGeneralesStaticos.ArmaActual;
                                    DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.M18];
                                    DatoGeneralesStaticos.actualizaArmasJugador = true;
                                }
                                else
                                {
                                    DatoGeneralesStaticos.ArmaSecundaria = DatoGeneralesStaticos.ArmaActual;
                                    DatoGeneralesStaticos.municionArmaSecundaria = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.M18];
                                    DatoGeneralesStaticos.actualizaArmasJugador = true;
                                }
                                //Actualiza puntos
                                DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.M18];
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
                        break;
                        //Browning
                    case 5:
                        // Cell 5 (column 1, row 1) is the last weapon cell and corresponds to
                        // weapon value 5; it uses the Brownig entries.
                        if ((indexVertical == indexVerticalArmaPrincipal && indexOrizontal == indexOrizontalArmaPrincipal) ||
                            (indexVertical == indexVerticalArmaSecundaria && indexOrizontal == indexOrizontalArmaSecundaria))
                        {
                            if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Brownig])
                            {

                                if (indexVertical == indexVerticalArmaPrincipal && indexOrizontal == indexOrizontalArmaPrincipal)
                                {
                                    // Brownig refill for the principal slot, following the same
                                    // rule as the other weapon cells.
                                    if (DatoGeneralesStaticos.municionArmaPrincipal < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Brownig])
                                    {
                                        DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Brownig];
                                        DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Brownig];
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
                                    if (DatoGeneralesStaticos.municionArmaSecundaria < DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Brownig])
                                    {
                                        DatoGeneralesStaticos.municionArmaSecundaria = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Brownig];
                                        DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Brownig];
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
                        else
                        {

                            // Brownig purchase; the refill amount and weapon price used here come
                            // from the same Brownig index.
                            if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Brownig])
                            {
                                DatoGeneralesStaticos.ArmaActual = tiposArmasGenerales.Brownig;
                                if (DatoGeneralesStaticos.llevaArmaPrincipal && (DatoGeneralesStaticos.ArmaSecundaria != tiposArmasGenerales.ninguna))
                                {
                                    DatoGeneralesStaticos.ArmaPrincipal = DatoGeneralesStaticos.ArmaActual;
                                    DatoGeneralesStaticos.municionArmaPrincipal = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Brownig];
                                    DatoGeneralesStaticos.actualizaArmasJugador = true;
                                }
                                else
                                {
                                    DatoGeneralesStaticos.ArmaSecundaria = DatoGeneralesStaticos.ArmaActual;
                                    DatoGeneralesStaticos.municionArmaSecundaria = DatoGeneralesStaticos.recargaMunicionBalas[(int)tiposArmasGenerales.Brownig];
                                    DatoGeneralesStaticos.actualizaArmasJugador = true;
                                }
                                //Actualiza puntos
                                DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Brownig];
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
                        break;
                        //Granada
                    case 6:
                        // Grenades cap at 3. With 2 held, a purchase brings the count to 3, and
                        // any further press fails and blinks red even with money to spare. The
                        // price is PrecioProductosGenerales[0].
                        if (DatoGeneralesStaticos.numeroGranadas < 3)
                        {
                            if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioProductosGenerales[0])
                            {
                                // Each purchase adds exactly one grenade for one price.
                                DatoGeneralesStaticos.numeroGranadas++;
                                DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioProductosGenerales[0];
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
                        break;
                        //Mascara Gas
                    case 7:
                        // The gas mask can be held only once; owning it makes every later press on
                        // cell 7 fail. The price is PrecioProductosGenerales[1].
                        if (!DatoGeneralesStaticos.mascaraGas)
                        {
                            if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioProductosGenerales[1])
                            {
                                DatoGeneralesStaticos.mascaraGas = true;
                                DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioProductosGenerales[1];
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
                        break;
                        //Botiquin Medio
                    case 8:
                        // Allowed once, tracked by botiquiPequeño, and only while health is below
                        // maximaSaludGrande. The price is PrecioProductosGenerales[2].
                        if (((!DatoGeneralesStaticos.botiquiPequeño) && (DatoGeneralesStaticos.informacionSaludJugador < DatoGeneralesStaticos.maximaSaludGrande)))
                        {
                            if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioProductosGenerales[2])
                            {
                                DatoGeneralesStaticos.botiquiPequeño = true;
                                // Adds maximaSaludPequeño and clamps the result. For example,
                                // health 80 plus 50 with a maximum of 100 gives 130, which is cut
                                // to 100.
                                DatoGeneralesStaticos.informacionSaludJugador += DatoGeneralesStaticos.maximaSaludPequeño;
                                if (DatoGeneralesStaticos.informacionSaludJugador > DatoGeneralesStaticos.maximaSaludGrande)
                                {
                                    DatoGeneralesStaticos.informacionSaludJugador = DatoGeneralesStaticos.maximaSaludGrande;
                                }
                                DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioProductosGenerales[2];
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
                        break;
                        //Botiquin Grande
                    case 9:
                        // Allowed once, tracked by botiquiGrande, and only while health is below
                        // maximaSaludGrande. A player at full health is refused, so the price is
                        // never paid for nothing.
                        if (((!DatoGeneralesStaticos.botiquiGrande) && (DatoGeneralesStaticos.informacionSaludJugador < DatoGeneralesStaticos.maximaSaludGrande)))
                        {
                            if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioProductosGenerales[3])
                            {
                                DatoGeneralesStaticos.botiquiGrande = true;
                                // Health is set straight to the maximum rather than increased, for
                                // PrecioProductosGenerales[3].
                                DatoGeneralesStaticos.informacionSaludJugador = DatoGeneralesStaticos.maximaSaludGrande;
                                DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioProductosGenerales[3];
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
                        break;
                        //Bomba Especial
                    case 10:
                        // Only one special bomb can be held: the purchase is allowed only while
                        // the count is 0, which raises it to 1. The price is
                        // PrecioProductosGenerales[4].
                        if (DatoGeneralesStaticos.bombaEspecial == 0)
                        {
                            if (DatoGeneralesStaticos.dineroJugador >= DatoGeneralesStaticos.PrecioProductosGenerales[4])
                            {
                                DatoGeneralesStaticos.bombaEspecial++;
                                DatoGeneralesStaticos.dineroJugador -= DatoGeneralesStaticos.PrecioProductosGenerales[4];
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
                        break;
                    // Would be reached only by cell 11 (column 3, row 2), which the navigation
                    // rules never land on.
                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// Draws in layers inside one SpriteBatch Begin/End pair: background, every price, green
        /// weapon markers, the blue or red cursor, button hints, balance, and the description or
        /// ammo status. Draw also advances the red blink timer using ElapsedGameTime, so the blink
        /// speed follows how often Draw runs.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.SpriteBatch.Begin();
            // The background is stretched to a fixed 1280 by 720 rectangle, and every position
            // below assumes that size.
            ScreenManager.SpriteBatch.Draw(tienda, new Rectangle(0, 0, 1280, 720),Color.White);

            //Dibuja Precios del primer botón
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "" + DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Colt], new Vector2(194, 70), Color.White);
            // Row-0 weapon prices. Each price sits 66 pixels right of its cell's left edge (128 +
            // 256c + 66, giving 194, 450, 706 and 962) and 6 pixels below its top edge; prefixing
            // "" turns the number into a string.
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "" + DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Garand], new Vector2(450, 70), Color.White);
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "" + DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Sten], new Vector2(706, 70), Color.White);
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "" + DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Thompson], new Vector2(962, 70), Color.White);

            //Dibuja Precios del segundo botón
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "" + DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Colt], new Vector2(194, 70+44), Color.White);
            // Row-0 ammo prices, drawn 44 pixels below the weapon prices in the same columns.
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "" + DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Garand], new Vector2(450, 70+44), Color.White);
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "" + DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Sten], new Vector2(706, 70+44), Color.White);
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "" + DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Thompson], new Vector2(962, 70 + 44), Color.White);

            //Dibuja Precios del tercer botón
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "" + DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.M18], new Vector2(194, 250), Color.White);
            // Row-1 prices start at y = 250, which is 244 + 6. Columns 0 and 1 show weapon prices,
            // while columns 2 and 3 show the grenade and gas mask prices from
            // PrecioProductosGenerales[0] and [1].
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "" + DatoGeneralesStaticos.PrecioArmasGenerales[(int)tiposArmasGenerales.Brownig], new Vector2(450, 250), Color.White);
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "" + DatoGeneralesStaticos.PrecioProductosGenerales[0], new Vector2(706, 250), Color.White);
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "" + DatoGeneralesStaticos.PrecioProductosGenerales[1], new Vector2(962, 250), Color.White);

            //Dibuja Precios del tercer botón
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "" + DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.M18], new Vector2(194, 294), Color.White);
            // Only the two row-1 weapon cells have an ammo price line, 44 pixels below their
            // weapon price.
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "" + DatoGeneralesStaticos.PrecioMunicionGenerales[(int)tiposArmasGenerales.Brownig], new Vector2(450, 294), Color.White);
            //Dibuja Precios del cuarto botón
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "" + DatoGeneralesStaticos.PrecioProductosGenerales[2], new Vector2(194, 430), Color.White);
            // Row-2 prices at y = 430 (424 + 6) for the medkits and the bomb, using
            // PrecioProductosGenerales[2] to [4]; there is no column-3 entry.
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "" + DatoGeneralesStaticos.PrecioProductosGenerales[3], new Vector2(450, 430), Color.White);
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "" + DatoGeneralesStaticos.PrecioProductosGenerales[4], new Vector2(706, 430), Color.White);

            //Puntos Indicador del puntero
            //Dibuja el selector verde de arma principal y el secundaria
            if ((armaprincipal < 6) && (armaprincipal != -1))
            {
                // Green markers use the same cell formula as the cursor. They are drawn before it,
                // so the blue or red selector lies on top whenever the cursor is on a held
                // weapon's cell.
                ScreenManager.SpriteBatch.Draw(selectorVerde, new Rectangle(posicionInicioX + indexOrizontalArmaPrincipal * offsetX, posicionInicioY + indexVerticalArmaPrincipal * offsetY, 252, 176), Color.White);
            }
            if ((armasecundaria < 6) && (armasecundaria != -1))
            {
                // The secondary marker gets its own green frame. When it coincides with the
                // principal marker, the two frames are simply drawn over each other.
                ScreenManager.SpriteBatch.Draw(selectorVerde, new Rectangle(posicionInicioX + indexOrizontalArmaSecundaria * offsetX, posicionInicioY + indexVerticalArmaSecundaria * offsetY,252, 176), Color.White);
            }

            //Si la acción se realiza correctamente se ponen los valores iniciales
            if (!pintaRojo)
            {
                // Resetting on every frame without a refusal means each new refusal starts a full
                // sequence of four red phases at 0.2 s each.
                tiempo = maximoTiempoEncendido;
                numeroIntermitentes = 3;
                encendidoRojo = true;
                ScreenManager.SpriteBatch.Draw(selectorAzul, new Rectangle(posicionInicioX + indexOrizontal * offsetX, posicionInicioY + indexVertical * offsetY, 252, 176), Color.White);
            }
            else
            {
                //Cuando es < tiempo indica que podria parar, pero si todavía ciclos numeroIntermitentes > 0 cruza el intermitente
                if (encendidoRojo)
                {
                    // The on phase counts down. When tiempo goes negative it restarts at 0.2 and
                    // switches to the off phase, using up one blink cycle.
                    tiempo -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (tiempo < 0)
                    {
                        tiempo = maximoTiempoEncendido;
                        encendidoRojo = !encendidoRojo;
                        numeroIntermitentes--;
                        // Trace from 3: the on phases end with 2, 1, 0 and then −1, and at −1 the
                        // blink stops, the count returns to 3 and the blue selector comes back on
                        // the next frame.
                        if (numeroIntermitentes < 0)
                        {
                            numeroIntermitentes = 3;
                            pintaRojo = false; //Impide que se imprima lo que falta
                        }
                    }
                    // Still drawn on the frame its phase ends, so the final on phase is visible
                    // for its full length.
                    ScreenManager.SpriteBatch.Draw(selectorRojo, new Rectangle(posicionInicioX + indexOrizontal * offsetX, posicionInicioY + indexVertical * offsetY, 252, 176), Color.White);
                }
                else
                {
                    // Off phase: only the timer runs and nothing is drawn at the cursor, which
                    // produces the gap in the blink. When the timer expires, the on phase starts
                    // again without changing numeroIntermitentes.
                    tiempo -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (tiempo < 0)
                    {
                        tiempo = maximoTiempoEncendido;
                        encendidoRojo = !encendidoRojo;
                    }
                }
            }

            //indicador botones para salir si han tocad oel botón B
            ScreenManager.SpriteBatch.Draw(botonA,new Rectangle(940,460,32,32), Color.White);
            // Fixed hints at the bottom right: the A icon at (940, 460) with "BUY" 36 pixels to
            // its right, and the B icon 60 pixels lower with "BACK".
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "BUY", new Vector2(976, 460), Color.White);
            ScreenManager.SpriteBatch.Draw(botonB, new Rectangle(940, 520, 32, 32), Color.White);
            ScreenManager.SpriteBatch.DrawString(spriteFontVerde, "BACK", new Vector2(976, 520), Color.White);
            
            //Texto puntos del jugador
            ScreenManager.SpriteBatch.DrawString(spriteFontBlanco, "$ "+ DatoGeneralesStaticos.dineroJugador, new Vector2(140, 610), Color.White);
            //Texto descripción del arma en el que se encuentra
            if((indexVertical != indexVerticalArmaPrincipal )|| (indexOrizontal != indexOrizontalArmaPrincipal ))
            {
                // The catalogue description is shown only when the cursor is on neither held
                // weapon's cell, and those cells show an ammo status instead. All of these texts
                // share the position (432, 610), so the branches below write to the same spot.
                if((indexVertical != indexVerticalArmaSecundaria) || (indexOrizontal != indexOrizontalArmaSecundaria))
                {
                    // Grenades and the gas mask are recognised by their description strings. A
                    // stock of exactly 3 grenades or an owned gas mask shows "Full" in red instead
                    // of the description.
                    if(((DatoGeneralesStaticos.descripcionMenuCompra[descripcion] == "Grenade") && (DatoGeneralesStaticos.numeroGranadas == 3)) || ((DatoGeneralesStaticos.descripcionMenuCompra[descripcion] == "Gas mask") && (DatoGeneralesStaticos.mascaraGas)))
                    {
                        //Se llena
                        ScreenManager.SpriteBatch.DrawString(spriteFontBlanco,"Full", new Vector2(432, 610), Color.Red);
                    }
                    else
                    {
                        ScreenManager.SpriteBatch.DrawString(spriteFontBlanco, DatoGeneralesStaticos.descripcionMenuCompra[descripcion], new Vector2(432, 610), Color.White);
                    }
                }
            }
            // On the principal's cell, a red "Full" appears when ammo exactly equals the refill
            // amount indexed by the principal's weapon value; any other amount shows "Ammo" in
            // white.
            if ((indexVertical == indexVerticalArmaPrincipal) && (indexOrizontal == indexOrizontalArmaPrincipal)&&(armaprincipal != -1))
            {
                if (DatoGeneralesStaticos.municionArmaPrincipal == DatoGeneralesStaticos.recargaMunicionBalas[armaprincipal])
                {
                    //Se llena
                    ScreenManager.SpriteBatch.DrawString(spriteFontBlanco, "Full", new Vector2(432, 610), Color.Red);
                }
                else
                {
                    ScreenManager.SpriteBatch.DrawString(spriteFontBlanco, "Ammo", new Vector2(432, 610), Color.White);
                }
            }
            // The same status for the secondary's cell. If both markers share one cell, both
            // status lines are drawn at the same position, with the secondary's drawn last.
            if ((indexVertical == indexVerticalArmaSecundaria) && (indexOrizontal == indexOrizontalArmaSecundaria) && (armasecundaria != -1))
            {
                if (DatoGeneralesStaticos.municionArmaSecundaria == DatoGeneralesStaticos.recargaMunicionBalas[armasecundaria])
                {
                    //Se llena
                    ScreenManager.SpriteBatch.DrawString(spriteFontBlanco, "Full", new Vector2(432, 610), Color.Red);
                }
                else
                {
                    ScreenManager.SpriteBatch.DrawString(spriteFontBlanco, "Ammo", new Vector2(432, 610), Color.White);
                }
            }

            // Closes the batch opened at the start of Draw. Every draw call above goes through
            // this single Begin/End pair.
            ScreenManager.SpriteBatch.End();
        }
    }
}
