/*
 * Chooses background music from the game state and crossfades between tracks through a volume ramp
 * on the "Music" audio category. Init, called from Sound.Init with the shared audio engine, loads
 * the music banks and must run before Update. Update runs each frame from Sound.Update. While the
 * wanted track differs from the current one, the volume falls by frameTime, and the cue is swapped
 * only once it reaches zero. Afterwards the volume climbs back to 1. All state is static, so the
 * whole game shares one music player.
 */
using Microsoft.Xna.Framework.Audio;
using ProjectFight.director;

namespace ProjectFight.audio {
    public class Music {
        /// <summary>
        /// Cue names indexed by the TRACK_ constants, so each constant must stay a valid index
        /// below TOTAL_TRACKS.
        /// </summary>
        private static string[] trackName;
        private static Cue musicCue;
        /// <summary>
        /// -1 means no track is playing.
        /// </summary>
        private static int currentTrack;
        /// <summary>
        /// Starts at 0, so on the first Update the volume is already at zero and the wanted track
        /// starts at once, then fades in.
        /// </summary>
        private static float volume;

        public const int TRACK_CHEESE = 0;
        public const int TRACK_FORTRESS = 1;
        public const int TOTAL_TRACKS = 2;

        private static SoundBank musicSound;
        private static WaveBank musicWave;
        static AudioCategory musicCategory;

        public static void Init(AudioEngine engine) {
            trackName = new string[TOTAL_TRACKS];
            trackName[TRACK_CHEESE] = "cheese";
            trackName[TRACK_FORTRESS] = "fortress";

            currentTrack = -1;

            musicWave = new WaveBank(engine, "Content/sfx/music.xwb");
            musicSound = new SoundBank(engine, "Content/sfx/music.xsb");

            musicCategory = engine.GetCategory("Music");
        }

        public static void Update() {
            // Any game state other than menu or playing leaves this at -1, which means no track.
            int nextTrack = -1;
            switch (GameStateManager.state) {
                case GameStateManager.STATE_MENU: {
                        nextTrack = TRACK_CHEESE;
                        break;
                    }
                case GameStateManager.STATE_PLAYING: {
                        nextTrack = TRACK_FORTRESS;
                        break;
                    }
            }
            if (nextTrack != currentTrack) {
                // With a frameTime of 0.016 per call, a fade from 1 down to 0 takes about 63 calls
                // before the cue is swapped.
                volume -= Game1.frameTime;
                if (volume <= 0) {
                    volume = 0;
                    currentTrack = nextTrack;
                    if (currentTrack == -1) {
                        // No track: the old cue is stopped and dropped.
                        musicCue?.Stop(AudioStopOptions.Immediate);
                        musicCue = null;
                    }
                    else if (musicCue == null) {
                        musicCue = musicSound.GetCue(trackName[currentTrack]);
                        musicCue.Play();
                    }
                    else {
                        musicCue.Stop(AudioStopOptions.Immediate);
                        musicCue = musicSound.GetCue(trackName[currentTrack]);
                        musicCue.Play();
                    }
                }
            }
            else {
                // A cue that has finished is replaced with a fresh cue of the same track, so the
                // track repeats.
                if (musicCue != null && !musicCue.IsPlaying) {
                    musicCue.Stop(AudioStopOptions.Immediate);
                    musicCue = musicSound.GetCue(trackName[currentTrack]);
                    musicCue.Play();
                }
                if (volume < 1) {
                    volume += Game1.frameTime;
                    if (volume > 1) {
                        volume = 1;
                    }
                }
            }
            musicCategory.SetVolume(volume);
        }
    }
}
