// Usage: [Collection("Game")] class with a GameHarness ctor parameter. ONE StarterGame lives on its own thread:
// run every game / GraphicsDevice call through h.Do(...); h.Frames(n) steps it; h.Hold(keys)/h.Press(key) drive the real
// keyboard (InputState, Input, Keyboard.GetState); h.ToMainMenu() reaches the main menu, h.Choose("Options") picks an entry.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using _meldaLor;
using EasyStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NetworkStateManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZSurvivals.Tests
{
    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameHarness> { }

    public sealed class GameHarness : IDisposable
    {
        readonly BlockingCollection<Action> cola = new BlockingCollection<Action>();
        readonly Thread hilo;
        List<Keys> teclas;

        public StarterGame Game { get; private set; }
        public ScreenManager ScreenManager { get; private set; }
        public GraphicsDevice GraphicsDevice { get { return Game.GraphicsDevice; } }
        /// <summary>Folder of the EasyStorage stand-in for this run.</summary>
        public string SaveDir { get; private set; }
        /// <summary>Game.Exit calls seen; the harness cancels them so the game lives on.</summary>
        public int ExitRequests { get; private set; }

        public GameHarness()
        {
            SaveDir = Path.Combine(Path.GetTempPath(), "zs-tests-" + Environment.ProcessId);
            Directory.CreateDirectory(SaveDir);
            Environment.SetEnvironmentVariable(SharedSaveDevice.FolderVariable, SaveDir);
            hilo = new Thread(() => { foreach (Action a in cola.GetConsumingEnumerable()) a(); }) { IsBackground = true, Name = "game" };
            hilo.Start();
            Do(() =>
            {
                Game = new StarterGame();
                Game.Exiting += (s, e) => { ExitRequests++; e.Cancel = true; };
                // No SDL event loop runs here: mark the window active and take the keyboard list MonoGame reads.
                object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
                platform.GetType().GetProperty("IsActive").GetSetMethod(true).Invoke(platform, new object[] { true });
                teclas = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                Game.RunOneFrame();
                ScreenManager = Game.Components.OfType<ScreenManager>().First();
            });
        }

        public T Do<T>(Func<T> f)
        {
            if (Thread.CurrentThread == hilo)
                return f();
            T r = default(T);
            Exception error = null;
            using (ManualResetEventSlim hecho = new ManualResetEventSlim())
            {
                cola.Add(() => { try { r = f(); } catch (Exception e) { error = e; } finally { hecho.Set(); } });
                hecho.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            return r;
        }

        public void Do(Action a) { Do<object>(() => { a(); return null; }); }

        public void Frames(int n = 1) { Do(() => { for (int i = 0; i < n; i++) Game.RunOneFrame(); }); }

        /// <summary>Keys held down from now on (none = all released).</summary>
        public void Hold(params Keys[] keys) { Do(() => { teclas.Clear(); teclas.AddRange(keys); }); }

        /// <summary>Key down for one frame, then up for one frame.</summary>
        public void Press(Keys key) { Hold(key); Frames(1); Hold(); Frames(1); }

        public bool Until(Func<bool> condition, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (Do(condition))
                    return true;
                Frames(1);
            }
            return Do(condition);
        }

        public GameScreen[] Screens { get { return Do(() => ScreenManager.GetScreens()); } }

        public T Top<T>() where T : GameScreen { return Screens.LastOrDefault() as T; }

        /// <summary>From start-up or any menu: Enter on PressStart, Escape on other screens; from play, back to the title as the game does.</summary>
        public GameScreen ToMainMenu()
        {
            for (int i = 0; i < 40; i++)
            {
                GameScreen top = Screens.LastOrDefault();
                if (top is MainMenuScreen && top.ScreenState == ScreenState.Active)
                    return top;
                if (!Screens.Any(p => p is PressStart || p is LoadingScreen || p is PantallaValteTix))
                    Do(() => LoadingScreen.Load(ScreenManager, false, null, new PressStart(), new MainMenuScreen()));
                else if (top is PressStart && top.ScreenState == ScreenState.Active)
                    Press(Keys.Enter);
                else if (top is PantallaValteTix || top is LoadingScreen || top == null || top.ScreenState != ScreenState.Active)
                    Frames(10);
                else
                    Press(Keys.Escape);
                Frames(5);
            }
            throw new InvalidOperationException("main menu not reached: " + string.Join(",", Screens.Select(s => s.GetType().Name)));
        }

        /// <summary>On the top MenuScreen: Down until the entry with this text is selected, then Enter.</summary>
        public void Choose(string entry)
        {
            FieldInfo activo = typeof(MenuScreen).GetField("menuActivo", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < 10; i++)
            {
                if ((string)activo.GetValue(Screens.Last()) == entry)
                {
                    Press(Keys.Enter);
                    return;
                }
                Press(Keys.Down);
            }
            throw new InvalidOperationException("no menu entry " + entry);
        }

        public void Dispose()
        {
            try { Do(() => Game.Dispose()); } catch { }
            cola.CompleteAdding();
            try { Directory.Delete(SaveDir, true); } catch { }
        }
    }
}
