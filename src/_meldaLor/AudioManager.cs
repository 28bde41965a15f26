/*
 * Loads a fixed list of named sound effects, plays instances of them positioned in 3D, and tracks
 * each instance until it finishes. Play3DSound starts an instance and adds it to the active list.
 * Each Update then refreshes every playing instance from its emitter and disposes the ones that
 * have stopped. Initialize must run before any sound plays, because Play3DSound looks names up in
 * the dictionary it fills.
 */
using System.Collections.Generic;
using DigitalRune.Mathematics.Algebra;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace _meldaLor
{
    public class AudioManager : GameComponent
    {
        /// <summary>
        /// The manager never moves this listener: callers set its position and orientation, and
        /// every Apply3D call reads it.
        /// </summary>
        public AudioListener Listener
        {
            get { return listener; }
        }

        private AudioListener listener = new AudioListener();
        /// <summary>
        /// One scratch emitter shared by all sounds; Apply3D overwrites all four of its fields just
        /// before each use.
        /// </summary>
        private AudioEmitter emitter = new AudioEmitter();

        private Dictionary<string, SoundEffect> soundEffects =
            new Dictionary<string, SoundEffect>();

        /// <summary>
        /// Content asset names. Initialize loads each one under the same key, so a duplicate entry
        /// would make Dictionary.Add throw.
        /// </summary>
        private static string[] soundNames = new string[]
        {
            "granadaSonido","grunido1","grunido2","grunido3",
            "grunido4","grunido5","grunido6","grunido7","grunido8","grunido9",
            "grunido10","grunido11","grunido12","grunido13",
            "muerte1","muerte2","muerte3","muerte4","muerte5","muerte6",
            "carne", "carne2","disparoMonje",
        };

        private class ActiveSound
        {
            public SoundEffectInstance Instance;
            public IAudioEmitter Emitter;
        }

        private List<ActiveSound> activeSounds = new List<ActiveSound>();

        public AudioManager(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            // These are static settings, so they apply to every SoundEffect in the game, not only
            // to this manager's sounds.
            SoundEffect.DistanceScale = 1200f;
            SoundEffect.DopplerScale = 1;

            foreach (string soundName in soundNames)
            {
                soundEffects.Add(soundName, Game.Content.Load<SoundEffect>(soundName));
            }
            base.Initialize();
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    foreach (SoundEffect soundEffect in soundEffects.Values)
                        soundEffect.Dispose();
                    soundEffects.Clear();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        public override void Update(GameTime gameTime)
        {
            // The index only advances when nothing is removed, because RemoveAt shifts the next
            // entry into slot i.
            for (int i = 0; i < activeSounds.Count; )
            {
                ActiveSound activeSound = activeSounds[i];

                if (activeSound.Instance.State == SoundState.Stopped)
                {
                    activeSound.Instance.Dispose();
                    activeSounds.RemoveAt(i);
                }
                else
                {
                    Apply3D(activeSound);
                    i++;
                }
            }

            base.Update(gameTime);
        }

        public SoundEffectInstance Play3DSound(
          string soundName, bool isLooped, IAudioEmitter emitter)
        {
            ActiveSound activeSound = new ActiveSound();

            // Throws KeyNotFoundException for any name that is not in soundNames.
            activeSound.Instance = soundEffects[soundName].CreateInstance();
            activeSound.Instance.IsLooped = isLooped;
            activeSound.Emitter = emitter;
            // The sound is positioned before Play, so it starts at the emitter's place.
            Apply3D(activeSound);
            // Example: volumenSonido 10 gives 1.0, and 5 gives 0.5.
            activeSound.Instance.Volume = DatoGeneralesStaticos.volumenSonido * 0.1f;
            activeSound.Instance.Play();
            activeSounds.Add(activeSound);

            // The caller gets the instance, but the manager still owns it. Update disposes it once
            // it has stopped, and a looped one keeps running until someone stops it.
            return activeSound.Instance;
        }

        private void Apply3D(ActiveSound activeSound)
        {

            this.emitter.Position = activeSound.Emitter.Position;
            this.emitter.Forward = activeSound.Emitter.Forward;
            this.emitter.Up = activeSound.Emitter.Up;
            this.emitter.Velocity = activeSound.Emitter.Velocity;

            activeSound.Instance.Apply3D(listener, emitter);
        }
    }
}
