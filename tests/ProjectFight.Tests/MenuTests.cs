/*
 * Drives the menus through GameFixture.Press, which runs one update with the keys down and one
 * with them released, and through Settle, which waits out fades. FromMainMenu resets the game and
 * menu state and confirms from the main menu into fighter select. The tests then check join order,
 * picks and the textures each fighter ends up with.
 */
using Microsoft.Xna.Framework.Input;
using ProjectFight.character;
using ProjectFight.director;
using ProjectFight.menu;
using ProjectFight.TextureSheet;
using Xunit;

namespace ProjectFight.Tests {
    [Collection("game")]
    public class MenuTests {
        static void FromMainMenu() {
            GameStateManager.Init();
            GameStateManager.state = GameStateManager.STATE_MENU;
            MenuMgr.Init();
            // Clearing the transition lets the first press meet the main menu with no fade under
            // way.
            MenuMgr.transState = MenuMgr.TRANS_NONE;
            GameFixture.Press(Keys.Q);
            GameFixture.Settle();
            Assert.Equal(MenuMgr.LEVEL_SELECT_FIGHTER, MenuMgr.level);
        }

        [Fact]
        public void TwoPlayersJoinPickAndReachTheFight() {
            FromMainMenu();
            GameFixture.Press(Keys.L);
            GameFixture.Press(Keys.Q);
            // Join order, not key set, fills the slots: L joins first, so slot 0 gets gamepad 1.
            Assert.Equal(new[] { 1, 0 }, GameStateManager.gamepadIdx);
            GameFixture.Press(Keys.Right);
            GameFixture.Press(Keys.D);
            GameFixture.Press(Keys.L, Keys.Q);
            GameFixture.Settle();
            Assert.Equal(MenuMgr.LEVEL_SELECT_BUST, MenuMgr.level);

            GameFixture.Press(Keys.G);
            GameFixture.Press(Keys.G);
            GameFixture.Press(Keys.Q, Keys.L);
            GameFixture.Settle();

            Assert.Equal(GameStateManager.STATE_PLAYING, GameStateManager.state);
            Character p1 = CharMgr.character[0];
            Assert.Equal(1, p1.gamepadIdx);
            // Comparing against GetTextureIdx keeps the test free of texture numbers.
            Assert.Equal(Textures.GetTextureIdx("greenguy"), p1.draw.texIdx);
            Assert.Equal(Textures.GetTextureIdx("bust_obama"), p1.draw.weapTexIdx);
            Assert.Equal(Textures.GetTextureIdx("rusguy"), CharMgr.character[1].draw.texIdx);
            Assert.Equal(Textures.GetTextureIdx("bust_gorbachev"), CharMgr.character[1].draw.weapTexIdx);
        }

        [Fact]
        public void CancelStepsBackOneStepAtATime() {
            FromMainMenu();
            GameFixture.Press(Keys.Q);
            GameFixture.Press(Keys.Q);
            GameFixture.Press(Keys.G);
            Assert.Equal(0, GameStateManager.selectedRosterCharacter[0]);

            GameFixture.Press(Keys.W);
            GameFixture.Press(Keys.G);
            Assert.Equal(1, GameStateManager.selectedRosterCharacter[0]);

            GameFixture.Press(Keys.W);
            GameFixture.Press(Keys.G);
            // The second W leaves G with no effect while staying on fighter select; the third
            // leaves for the main menu.
            Assert.Equal(1, GameStateManager.selectedRosterCharacter[0]);
            Assert.Equal(MenuMgr.LEVEL_SELECT_FIGHTER, MenuMgr.level);

            GameFixture.Press(Keys.W);
            GameFixture.Settle();
            Assert.Equal(MenuMgr.LEVEL_MAIN, MenuMgr.level);
        }
    }
}
