/*
 * Drives round logic through GameStateManager.Update with hp set directly. A loss needs hp below
 * zero. A large frameTime carries a timed state through to the next one in a single update.
 */
using ProjectFight.character;
using ProjectFight.director;
using ProjectFight.director.round;
using ProjectFight.menu;
using Xunit;

namespace ProjectFight.Tests {
    [Collection("game")]
    public class RoundTests {
        [Fact]
        public void AFighterBelowZeroLosesAndBothComeBack() {
            GameFixture.NewFight();
            CharMgr.character[1].hp = 0f;
            GameStateManager.Update();
            // Exactly 0 hp does not end the round.
            Assert.Equal(RoundMgr.STATE_FIGHTING, RoundMgr.state);

            CharMgr.character[1].hp = -1f;
            GameStateManager.Update();
            Assert.Equal(RoundMgr.STATE_ROUND_OVER, RoundMgr.state);
            Assert.Equal(new[] { 1, 0 }, RoundMgr.wins);
            Assert.True(GameStateManager.slowTime > 0f);
            Assert.True(RoundMgr.LockKeys());
            // -1 means no one has won the match yet.
            Assert.Equal(-1, RoundMgr.GetFinalWinner());

            Game1.frameTime = 5f;
            GameStateManager.Update();
            // Five seconds is enough to leave round over for the opening, which refills hp to 100
            // and keeps keys locked.
            Assert.Equal(RoundMgr.STATE_OPENING, RoundMgr.state);
            Assert.Equal(100f, CharMgr.character[1].hp);
            Assert.True(RoundMgr.LockKeys());
        }

        [Fact]
        public void ADoubleKnockOutCountsOneWin() {
            GameFixture.NewFight();
            CharMgr.character[0].hp = -1f;
            CharMgr.character[1].hp = -1f;
            GameStateManager.Update();
            // A double knockout awards one win, whichever fighter gets it.
            Assert.Equal(1, RoundMgr.wins[0] + RoundMgr.wins[1]);
        }

        [Fact]
        public void TheSecondWinEndsTheMatchAndReturnsToFighterSelect() {
            GameFixture.NewFight();
            // Presetting one win makes this round's win the second, which ends the match.
            RoundMgr.wins[0] = 1;
            CharMgr.character[1].hp = -5f;
            GameStateManager.Update();
            Assert.Equal(RoundMgr.STATE_MATCH_OVER, RoundMgr.state);
            Assert.Equal(0, RoundMgr.GetFinalWinner());

            Game1.frameTime = 10f;
            GameStateManager.Update();
            Assert.Equal(GameStateManager.STATE_MENU, GameStateManager.state);
            Assert.Equal(MenuMgr.LEVEL_SELECT_FIGHTER, MenuMgr.level);
        }
    }
}
