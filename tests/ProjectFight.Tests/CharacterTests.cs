/*
 * Drives fighter 0 straight through Character.Update with scripted keyboard states and checks its
 * animation name, key index, position and ground or air state. Each test starts from
 * GameFixture.NewFight. The shared "game" collection keeps these tests from running in parallel
 * with the others over the same static state.
 */
using Microsoft.Xna.Framework.Input;
using ProjectFight.character;
using ProjectFight.director;
using ProjectFight.menu;
using Xunit;

namespace ProjectFight.Tests {
    /// <summary>
    /// Fighter 0 (keyboard set 0, facing right) run through its own update over blueguy.zsx.
    /// </summary>
    [Collection("game")]
    public class CharacterTests {
        /// <summary>
        /// Runs frames at 30 fps with keys down on the first one, or on all of them when held.
        /// </summary>
        static void Run(Character c, int frames, bool held, params Keys[] keys) {
            for (int i = 0; i < frames; i++) {
                // Moving ks into pks first lets the game tell a fresh press from a held key; with
                // held false, only frame 0 has keys down.
                KeyboardMgr.pks = KeyboardMgr.ks;
                KeyboardMgr.ks = new KeyboardState(i == 0 || held ? keys : new Keys[0]);
                Game1.frameTime = 1f / 30f;
                c.Update(Game1.frameTime);
            }
        }

        static void Run(Character c, int frames, params Keys[] keys) {
            Run(c, frames, false, keys);
        }

        [Fact]
        public void AnAttackChainsOnAPressAndReturnsToIdle() {
            GameFixture.NewFight();
            Character c = CharMgr.character[0];
            Run(c, 1, Keys.W);
            Assert.Equal("attack", c.anim.animName);
            // Steps at most 30 frames until key 3 is current, so the second press lands on it and
            // must move the animation to key 4.
            for (int i = 0; i < 30 && c.anim.key != 3; i++) {
                Run(c, 1);
            }
            Run(c, 1, Keys.W);
            Assert.Equal(4, c.anim.key);
            Run(c, 60);
            Assert.Equal("idle", c.anim.animName);
        }

        [Fact]
        public void WalkingStartsLoopsAndADoubleTapDartsAndLands() {
            GameFixture.NewFight();
            Character c = CharMgr.character[0];
            Run(c, 20, true, Keys.G);
            Assert.Equal("adv", c.anim.animName);
            Assert.True(c.loc.X > -200f);
            Run(c, 20);
            Assert.Equal("idle", c.anim.animName);

            // Press, release and press again within three frames make the double tap.
            Run(c, 2, Keys.G);
            Run(c, 1, Keys.G);
            Assert.Equal("foredart", c.anim.animName);
            Run(c, 6);
            Assert.Equal(Character.STATE_AIR, c.state);
            Assert.True(c.traj.X > 0f);
            Run(c, 30);
            Assert.Equal(Character.STATE_GROUND, c.state);
            Assert.Equal(0f, c.loc.Y);
        }

        [Fact]
        public void AFighterThatDiedWalksAgainNextRound() {
            GameFixture.NewFight();
            Character c = CharMgr.character[0];
            c.anim.SetAnimation("death");
            // 90 frames at 30 fps is three seconds.
            Run(c, 90);
            Assert.Equal("death", c.anim.animName);
            Assert.True(c.dyingFrame > 0f);

            GameStateManager.NewRound();
            // Forces the round to fighting, since the opening locks keys.
            director.round.RoundMgr.state = director.round.RoundMgr.STATE_FIGHTING;
            Run(c, 20, true, Keys.G);
            Assert.Equal("adv", c.anim.animName);
        }
    }
}
