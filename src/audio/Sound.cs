/*
 * Loads the sound-effect audio engine and banks, plays named cues, and rate-limits two repeating
 * effects so they cannot fire every frame. Init creates the engine first, since both banks and
 * Music.Init need it, and only then sets isInited. Update counts down the limiter timers and runs
 * the music logic. It ends with engine.Update so the engine processes that frame's audio changes.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
#endregion

namespace ProjectFight.audio
{
    public class Sound
    {
        public const int SPRE_SPRAY = 0;
        public const int SPRE_SPATTER = 1;
        const int TOTAL_SPRES = 2;

        static SoundBank sound = null;
        static WaveBank wave = null;
        static AudioEngine engine;
        public static bool isInited = false;

        /// <summary>
        /// Throttled sound: Play fires only once wait has counted down to zero or below, then
        /// resets wait to maxWait. wait starts at 0, so the first Play always sounds; spatter, with
        /// maxWait 0.1, then plays at most once per 0.1 of accumulated frameTime.
        /// </summary>
        struct Spre {
            string name;
            float wait;
            float maxWait;

            public void Init(string _name, float _wait) {
                name = _name;
                maxWait = _wait;
            }

            public void Update() {
                if (wait > 0) {
                    wait -= Game1.frameTime;
                }
            }

            public void Play() {
                if (wait <= 0) {
                    Sound.PlaySnd(name);
                    wait = maxWait;
                }
            }
        }
        /// <summary>
        /// Spre is a struct, so Init, Update and Play must be called on the array element itself,
        /// as they are here; a copy held in a local would keep its own wait countdown.
        /// </summary>
        static Spre[] spres;

        /// <summary>
        /// This initializes the sound manager.
        /// </summary>
        /// <param name="Content">This is the game's content manager.</param>
        public static void Init(ContentManager Content) {
            engine = new AudioEngine("Content/sfx/sfxproj.xgs");
            wave = new WaveBank(engine, "Content/sfx/sfx.xwb");
            sound = new SoundBank(engine, "Content/sfx/sfx.xsb");

            spres = new Spre[TOTAL_SPRES];
            spres[SPRE_SPRAY].Init("spray", 1.0f);
            spres[SPRE_SPATTER].Init("spatter", 0.1f);

            Music.Init(engine);

            isInited = true;
        }

        public static void Update() {
            for (int i = 0; i < Sound.TOTAL_SPRES; ++i) {
                spres[i].Update();
            }
            Music.Update();
            engine.Update();
        }

        public static void PlaySpre(int i) {
            spres[i].Play();
        }

        /// <summary>
        /// This plays a regular sound.
        /// </summary>
        /// <param name="snd">The name of the sound.</param>
        public static void PlaySnd(string snd) {
            // Any exception from PlayCue, such as one for an unknown cue name, is discarded, so
            // callers never see a failure.
            try {
                sound.PlayCue(snd);
            }
            catch (Exception) { }
        }

        internal static void PlayAccept() {
            Sound.PlaySnd("hit");
        }

        internal static void PlayCancel() {
            Sound.PlaySnd("fblock");
        }

        internal static void PlayNext() {
            Sound.PlaySnd("swing");
        }

        internal static void PlayPrevious() {
            Sound.PlaySnd("throw");
        }
    }
}
