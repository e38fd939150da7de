/*
 * Covers startup and resources: the real frame loop carrying the menu into a fight, reading and
 * writing the settings file, the sound banks and music fading, and the floor effect's parameters.
 * The fixture's game runs the real frames.
 */
using System.IO;
using Microsoft.Xna.Framework.Audio;
using ProjectFight.audio;
using ProjectFight.config;
using ProjectFight.director;
using ProjectFight.menu;
using Xunit;

namespace ProjectFight.Tests {
    [Collection("game")]
    public class StartTests {
        readonly GameFixture fixture;

        public StartTests(GameFixture fixture) {
            this.fixture = fixture;
        }

        [Fact]
        public void TheGameRunsFromTheMenuIntoAFight() {
            GameStateManager.state = GameStateManager.STATE_MENU;
            MenuMgr.Init();
            GameStateManager.Init();
            GameStateManager.gamepadIdx[0] = 0;
            GameStateManager.gamepadIdx[1] = 1;
            MenuMgr.DoGoalTrans(MenuMgr.TRANS_GOAL_PLAY);
            // Runs up to 200 real frames for the play transition to leave the menu.
            for (int i = 0; i < 200 && GameStateManager.state == GameStateManager.STATE_MENU; i++) {
                fixture.game.RunOneFrame();
            }
            Assert.Equal(GameStateManager.STATE_PLAYING, GameStateManager.state);
            fixture.game.RunOneFrame();
            float depth = ScrollManager.cannedDepth[0];
            for (int i = 0; i < 30; i++) {
                fixture.game.RunOneFrame();
            }
            // The canned depth must grow over 30 more frames, so the playing state keeps updating
            // the scroll.
            Assert.True(ScrollManager.cannedDepth[0] > depth);
            Assert.True(character.CharMgr.character[0].exists && character.CharMgr.character[1].exists);
        }

        [Fact]
        public void SettingsAreReadAndWrittenBack() {
            string dir = Directory.CreateTempSubdirectory().FullName;
            string old = Directory.GetCurrentDirectory();
            Directory.CreateDirectory(Path.Combine(dir, "config"));
            string file = Path.Combine(dir, "config/config.ini");
            // The unreadable height and the key written with spaces are both ignored, so height
            // keeps the preset 720. The line without '=' is not written back either: Write emits
            // only the three known keys in a fixed order.
            File.WriteAllLines(file, new[] { "display_width=800", "display_height=abc", "no equals here", "display_height = 600", "fullscreen=1" });
            try {
                Directory.SetCurrentDirectory(dir);
                ConfigMgr.displayHeight = 720;
                ConfigMgr.Read();
                Assert.Equal(800, ConfigMgr.displayWidth);
                Assert.Equal(720, ConfigMgr.displayHeight);
                Assert.Equal(1, ConfigMgr.fullScreen);
                ConfigMgr.Write();
                Assert.Equal(new[] { "display_width=800", "display_height=720", "fullscreen=1" }, File.ReadAllLines(file));
            }
            finally {
                // Restores the working directory and rereads the real settings even when an assert
                // fails, so later tests see the game's own config.
                Directory.SetCurrentDirectory(old);
                ConfigMgr.Read();
            }
        }

        [Fact]
        public void TheSoundFilesHoldEveryCueAndTheMusicCategory() {
            AudioEngine engine = new AudioEngine("Content/sfx/sfxproj.xgs");
            new WaveBank(engine, "Content/sfx/sfx.xwb");
            new WaveBank(engine, "Content/sfx/music.xwb");
            SoundBank sfx = new SoundBank(engine, "Content/sfx/sfx.xsb");
            SoundBank music = new SoundBank(engine, "Content/sfx/music.xsb");
            // Checking each cue's name shows the bank holds it.
            foreach (string cue in new[] { "spray", "spatter", "hit", "fblock", "swing", "throw", "footstep", "whoosh" }) {
                Assert.Equal(cue, sfx.GetCue(cue).Name);
            }
            Assert.Equal("cheese", music.GetCue("cheese").Name);
            Assert.Equal("fortress", music.GetCue("fortress").Name);
            Assert.Equal("Music", engine.GetCategory("Music").Name);

            // A state with no track fades the music out and stops it.
            int state = GameStateManager.state;
            // Two 2-second updates per state let each fade finish; nothing is asserted, so this
            // passes as long as Music.Update does not throw.
            Game1.frameTime = 2f;
            foreach (int s in new[] { GameStateManager.STATE_MENU, GameStateManager.STATE_LOADING, GameStateManager.STATE_MENU }) {
                GameStateManager.state = s;
                Music.Update();
                Music.Update();
            }
            // Puts back the game state so later tests start where they found it.
            GameStateManager.state = state;
        }

        [Fact]
        public void TheFloorEffectHasItsParameters() {
            // The name indexer yields null for an unknown parameter, so each NotNull checks that
            // the effect declares that name.
            Assert.NotNull(MapBlood.mapBloodEffect.Parameters["a"]);
            Assert.NotNull(MapBlood.mapBloodEffect.Parameters["bloodSat"]);
            Assert.NotNull(MapBlood.mapBloodEffect.Parameters["bloodAlpha"]);
        }
    }
}
