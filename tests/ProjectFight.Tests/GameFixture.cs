using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using ProjectFight;
using ProjectFight.character;
using ProjectFight.director;
using ProjectFight.menu;
using Xunit;

namespace ProjectFight.Tests {
    /// <summary>
    /// One real Game1 for the whole run (the managers are static), loaded by its first frame.
    /// </summary>
    public class GameFixture : IDisposable {
        public Game1 game;

        public GameFixture() {
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            game = new Game1();
            game.RunOneFrame();
        }

        public void Dispose() {
            game.Dispose();
        }

        public static void Press(params Keys[] keys) {
            KeyboardMgr.pks = new KeyboardState();
            KeyboardMgr.ks = new KeyboardState(keys);
            MenuMgr.Update();
            KeyboardMgr.pks = KeyboardMgr.ks;
            KeyboardMgr.ks = new KeyboardState();
            MenuMgr.Update();
        }

        /// <summary>
        /// Runs the menus with no key down until the fade in progress is over.
        /// </summary>
        public static void Settle() {
            Game1.frameTime = 0.05f;
            for (int i = 0; i < 100 && MenuMgr.transState != MenuMgr.TRANS_NONE && GameStateManager.state == GameStateManager.STATE_MENU; i++) {
                Press();
            }
        }

        /// <summary>
        /// A fight between fighter 0 (UK with Obama) and fighter 1 (Murka with Teresa), keys unlocked.
        /// </summary>
        public static void NewFight() {
            GameStateManager.gamepadIdx[0] = 0;
            GameStateManager.gamepadIdx[1] = 1;
            GameStateManager.selectedRosterCharacter[0] = 0;
            GameStateManager.selectedRosterCharacter[1] = 1;
            GameStateManager.selectedBust[0] = 0;
            GameStateManager.selectedBust[1] = 1;
            GameStateManager.NewGame();
            CharMgr.character[0].ethereal = false;
            CharMgr.character[1].ethereal = false;
            director.round.RoundMgr.state = director.round.RoundMgr.STATE_FIGHTING;
            Game1.frameTime = 1f / 60f;
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> {
    }
}
