/*
 * Boots the game by giving the XNA Game subclass a 1280×720 back buffer and registering the splash
 * screen, screen manager, EasyStorage save device, gamer-services and online score-sync
 * components. The constructor also starts the SunBurn lighting system. Initialize then adds input,
 * loads the game sounds and queues the first screen, while Update pumps the XACT engine every
 * frame. The static pair salvaDatosJuego and LeerDatosJuego write and read one binary save layout
 * to and from the shared static fields of DatoGeneralesStaticos, so the order and types of fields
 * in one must match the other exactly.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;
using NetworkStateManagement;
using SpynDoctor;
using EasyStorage;


namespace _meldaLor
{
    public class StarterGame : Microsoft.Xna.Framework.Game
    {
        private SunBurnCoreSystem sunBurnCoreSystem;

        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private ScreenManager _screenManager;

        /// <summary>
        /// Static, so any class can reach the splash component through the type without holding a
        /// reference to the game.
        /// </summary>
        public static  SplashScreenGameComponent splashScreenGameComponent;

        /// <summary>
        /// saveDevice is the interface view of sharedSaveDevice; both refer to the same object
        /// after the constructor and after SelectStorage.
        /// </summary>
        public static IAsyncSaveDevice saveDevice;
        public static SharedSaveDevice sharedSaveDevice;

        public StarterGame()
        {
           

            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            
            // A 1280×720 back buffer matches the fixed screen sizes used elsewhere, such as
            // WeaponSten placing its sprite at x 640 and against y 720.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferMultiSampling = false;
            graphics.SynchronizeWithVerticalRetrace = true;
            // The handler runs whenever the device settings are prepared, so the render target
            // usage it sets is applied each time the device is created.
            graphics.PreparingDeviceSettings += PrepareDeviceSettings;

            graphics.PreferredDepthStencilFormat = Microsoft.Xna.Framework.Graphics.DepthFormat.Depth24Stencil8;
           
          
              splashScreenGameComponent = new SplashScreenGameComponent(this);
              Components.Add(splashScreenGameComponent);

            // Kicks off the menu, loading, and gameplay screens.
              _screenManager = new ScreenManager(this);
              Components.Add(_screenManager);

             // The lighting system is built from the game's service container and content manager,
             // and it is released again in UnloadContent.
             sunBurnCoreSystem = new SunBurnCoreSystem(Services, Content);

           // Set supported languages
           EasyStorageSettings.SetSupportedLanguages(Language.Spanish);

           sharedSaveDevice = new SharedSaveDevice();

           // Add the SharedSaveDevice component to the list of components 
           // your game is storing. This is EXTREMELY essential!
           Components.Add(sharedSaveDevice);
           saveDevice = sharedSaveDevice;
           // Add an event handler to respond to the selector being closed
           // (another essential step)
           sharedSaveDevice.DeviceSelectorCanceled += (s, e) => e.Response = SaveDeviceEventResponse.Force;
           // Both this handler and the cancel handler above answer Force, so EasyStorage keeps
           // asking for a storage device instead of carrying on without one.
           sharedSaveDevice.DeviceDisconnected += (s, e) => e.Response = SaveDeviceEventResponse.Force;
       
           // The sync manager is built with the game version and the game, stored in shared static
           // data, and added as a component after GamerServicesComponent.
           DatoGeneralesStaticos.mSyncManager = new OnlineDataSyncManager(DatoGeneralesStaticos.versionJuego, this);
		   Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
          
           Components.Add(DatoGeneralesStaticos.mSyncManager);

        }

        void PrepareDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {
            // PlatformContents leaves it to each platform whether render target contents are kept
            // or discarded when a target is switched.
            e.GraphicsDeviceInformation.PresentationParameters.RenderTargetUsage =
              RenderTargetUsage.PlatformContents;
        }

        protected override void Initialize()
        {
            // base.Initialize runs first and initializes the components registered in the
            // constructor; input and the game sounds are set up only after that.
            base.Initialize();

            Components.Add(new Input(this));
            ZSurvivalsGame.LoadSonidoJuego();

              // The first screen shown is PantallaValteTix, opened through LoadingScreen for
              // player one with false passed as its second argument.
              LoadingScreen.Load(_screenManager, false, PlayerIndex.One, new GameScreen[]{new PantallaValteTix() });

        }

        protected override void Update(GameTime gameTime)
        {
            // XACT needs one engine update a frame, in the menus as in play.
            if (ZSurvivalsGame.engine != null)
                ZSurvivalsGame.engine.Update();

            base.Update(gameTime);
        }

        public static void SelectStorage()
        {
           // PromptForDevice shows the storage selector to the player, and saveDevice is then
           // pointed at the shared device again.
           sharedSaveDevice.PromptForDevice();

           saveDevice = sharedSaveDevice;

        }

        public static void salvaDatosJuego(Stream stream)
        {
            // Write order, which LeerDatosJuego reads back exactly: the sound and music volumes,
            // the two flags and the controller sensitivity, then a count of unlocked-weapon
            // records (each a name plus three ints), then a count of local score rows (each a name
            // and a score), and finally the score container's own data.
            BinaryWriter writer = null;

            try
            {
                writer = new BinaryWriter(stream);

                writer.Write(DatoGeneralesStaticos.volumenSonido);
                writer.Write(DatoGeneralesStaticos.volumenMusica);
                writer.Write(DatoGeneralesStaticos.compartirPuntuaciones);
                writer.Write(DatoGeneralesStaticos.movimientoInvertido);
                writer.Write(DatoGeneralesStaticos.sensivilidadMando);
                writer.Write(DatoGeneralesStaticos.armasDesbloqueadasJugadores.Count);

                // The count is written even when it is zero, so the reader always finds it; this
                // if only skips an empty loop.
                if (DatoGeneralesStaticos.armasDesbloqueadasJugadores.Count>0)
                {
                    foreach (ArmasDesbloqueadas datoArmaDesbloqueada in DatoGeneralesStaticos.armasDesbloqueadasJugadores)
                    {
                        writer.Write(datoArmaDesbloqueada.nombreJugador);
                        writer.Write(datoArmaDesbloqueada.arma1);
                        writer.Write(datoArmaDesbloqueada.arma2);
                        writer.Write(datoArmaDesbloqueada.arma3);

                    }
                }

                writer.Write(DatoGeneralesStaticos.ScoreLocal.Count);
                if (DatoGeneralesStaticos.ScoreLocal.Count > 0)
                {
                    foreach (datoTablaLocal datoTabla in DatoGeneralesStaticos.ScoreLocal)
                    {
                        writer.Write(datoTabla.nombre);
                        writer.Write(datoTabla.puntuacion);

                    }
                }
                
               
                // The score container writes last, so LeerDatosJuego builds a new
                // TopScoreListContainer from whatever bytes remain after the score rows.
                DatoGeneralesStaticos.mScores.save(writer);
            }

            catch
            {
                // If there is an exception, we ignore it
            }
            finally
            {
                // Closing the BinaryWriter also closes the stream that was passed in, so the
                // caller cannot keep writing to it afterwards.
                if (writer != null)
                    writer.Close();
            }
        }
        //********************************************************************************+
        public static void LeerDatosJuego(Stream stream)
        {
            // Load the information from the file
            BinaryReader reader = null;

            try
            {

                reader = new BinaryReader(stream);
                // Each read must use the type the writer used: Int32 for both volumes and the
                // sensitivity, Boolean for the two flags.
                DatoGeneralesStaticos.volumenSonido = reader.ReadInt32();
                DatoGeneralesStaticos.volumenMusica = reader.ReadInt32();
                DatoGeneralesStaticos.compartirPuntuaciones = reader.ReadBoolean();
                DatoGeneralesStaticos.movimientoInvertido = reader.ReadBoolean();
                DatoGeneralesStaticos.sensivilidadMando = reader.ReadInt32();

                int numeroArmasDesbloqueadas = reader.ReadInt32();

                if (numeroArmasDesbloqueadas > 0)
                {
                    // The struct is declared without new, which C# allows only once every field is
                    // assigned, so each pass fills all of its fields before Add stores it.
                    ArmasDesbloqueadas datoArmaDesbloqueada;
                    for (int cogerArmaDesbloqueada = 0; cogerArmaDesbloqueada < numeroArmasDesbloqueadas; cogerArmaDesbloqueada++)
                    {

                        datoArmaDesbloqueada.nombreJugador = reader.ReadString();
                        datoArmaDesbloqueada.arma1 = reader.ReadInt32();
                        datoArmaDesbloqueada.arma2 = reader.ReadInt32();
                        datoArmaDesbloqueada.arma3 = reader.ReadInt32();

                        DatoGeneralesStaticos.armasDesbloqueadasJugadores.Add(datoArmaDesbloqueada);

                    }

                }
                // Every weapon slot starts at 1 and is overwritten only by a record whose name
                // equals the current gamertag; if several records match, the last one read wins.
                DatoGeneralesStaticos.armasBloqueadas[0] = 1;
                DatoGeneralesStaticos.armasBloqueadas[1] = 1;
                DatoGeneralesStaticos.armasBloqueadas[2] = 1;
                if (DatoGeneralesStaticos.armasDesbloqueadasJugadores.Count > 0)
                {
                    foreach (ArmasDesbloqueadas datoArmaDesbloqueada in DatoGeneralesStaticos.armasDesbloqueadasJugadores)
                    {

                        if (datoArmaDesbloqueada.nombreJugador == DatoGeneralesStaticos.NombreGamertagJugador)
                        {

                            DatoGeneralesStaticos.armasBloqueadas[0] = datoArmaDesbloqueada.arma1;
                            DatoGeneralesStaticos.armasBloqueadas[1] = datoArmaDesbloqueada.arma2;
                            DatoGeneralesStaticos.armasBloqueadas[2] = datoArmaDesbloqueada.arma3;
                        }


                    }
                }

                int numeroPuntosTabla = reader.ReadInt32();
                if (numeroPuntosTabla > 0)
                {
                    datoTablaLocal datoTabla = default(datoTablaLocal);
                    for (int cogerPuntosTabla = 0; cogerPuntosTabla < numeroPuntosTabla; cogerPuntosTabla++)
                    {
                        datoTabla.nombre = reader.ReadString();
                        datoTabla.puntuacion = reader.ReadInt32();

                        DatoGeneralesStaticos.ScoreLocal.Add(datoTabla);

                    }
                }


                // This consumes whatever the container's save method wrote after the local score
                // rows.
                DatoGeneralesStaticos.mScores = new TopScoreListContainer(reader);

            }
            catch
            {
                // Any exception while reading, such as a stream that ends early, marks the data as
                // not loaded, makes sure a score container exists (built with 1 and 5000), and
                // resets the three weapon slots to 1.
                DatoGeneralesStaticos.seHaCargadoDatos = false;
                if (DatoGeneralesStaticos.mScores == null)
                {
                   DatoGeneralesStaticos.mScores = new TopScoreListContainer(1, 5000);

                }
                DatoGeneralesStaticos.armasBloqueadas[0] = 1;
                DatoGeneralesStaticos.armasBloqueadas[1] = 1;
                DatoGeneralesStaticos.armasBloqueadas[2] = 1;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        protected override void LoadContent()
        {
        }

        protected override void UnloadContent()
        {
            // The SunBurn system is unloaded and its reference cleared before the base class
            // unloads its content.
            sunBurnCoreSystem.Unload();
            sunBurnCoreSystem = null;
            base.UnloadContent();
        }

        protected override void Draw(GameTime gameTime)
        {
           
            GraphicsDevice.Clear(Color.Black);
           
            // Both branches call base.Draw, so the components draw over the black clear whether or
            // not the splash screen has finished.
            if (!SplashScreenGameComponent.DisplayComplete)
            {
                 base.Draw(gameTime);
                return;
            }
            
            base.Draw(gameTime);
         }
        
    }
}
