/*
 * Holds the match-wide state as static fields (mode, slow-motion timer, and each player's gamepad,
 * character and bust choice) and drives the setup and the per-frame checks of a match. Init must
 * run before NewGame or NewRound, because it allocates the arrays they read. NewGame and NewRound
 * rebuild both fighters from the roster entries selected for each player, put the camera between
 * them, and then hand over to RoundMgr. Update advances the slow-motion timer and RoundMgr, then
 * ends the round for any fighter whose hp has dropped below zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ProjectFight.character;
using ProjectFight.director.round;

namespace ProjectFight.director {
    public class GameStateManager {
        public const int STATE_LOADING = 0;
        public const int STATE_PLAYING = 1;
        public const int STATE_MENU = 2;

        public const float FRICTION = 800f;

        public const int TOTAL_GAMEPADS = 2;

        /// <summary>
        /// Holds one of the STATE_ constants; in this class only NewGame assigns it, to
        /// STATE_PLAYING.
        /// </summary>
        public static int state;

        /// <summary>
        /// Counts down while positive and is not clamped, so it can end slightly below zero.
        /// </summary>
        public static float slowTime;

        /// <summary>
        /// One entry per player, set to -1 by Init and passed to each fighter's Init.
        /// </summary>
        public static int[] gamepadIdx;
        /// <summary>
        /// Indices into Roster.rosterCharacter and Roster.rosterBust; both start at 0 after Init.
        /// </summary>
        public static int[] selectedRosterCharacter;
        public static int[] selectedBust;

        public static void Update() {
            if (slowTime > 0f) {
                // Decremented by Game1.realTime, not the Game1.frameTime used by the other timers
                // in this folder.
                slowTime -= Game1.realTime;
            }

            // RoundMgr updates first, so a state it sets this frame decides whether the hp check
            // below runs.
            RoundMgr.Update();

            // Outside round-over and match-over, a fighter with hp strictly below zero ends the
            // round; exactly 0 does not. The opponent's index is passed (1-i: 0 gives 1). If both
            // are below zero, EndRound runs twice in one frame, fighter 0 first.
            if ((RoundMgr.state != RoundMgr.STATE_ROUND_OVER) && (RoundMgr.state != RoundMgr.STATE_MATCH_OVER)) {
                for (int i=0;i<2;i++) {
                    if (CharMgr.character[i].hp < 0f) {
                        RoundMgr.EndRound(1-i);
                    }
                }
            } 

        }

        internal static void NewGame() {
            state = STATE_PLAYING;

            // Fighter 0 starts 200 units left facing right and fighter 1 is its mirror; body
            // textures come from the character choice and bust textures from the separate bust
            // choice.
            CharMgr.character[0].Init(new Vector2(-200f, 0f), Character.FACE_RIGHT, Roster.rosterCharacter[selectedRosterCharacter[0]].defIdx, Roster.rosterCharacter[selectedRosterCharacter[0]].texture, Roster.rosterCharacter[selectedRosterCharacter[0]].dmgTexture, Roster.rosterBust[selectedBust[0]].texture, Roster.rosterBust[selectedBust[0]].dmgTexture, gamepadIdx[0]);
            CharMgr.character[1].Init(new Vector2(200f, 0f), Character.FACE_LEFT, Roster.rosterCharacter[selectedRosterCharacter[1]].defIdx, Roster.rosterCharacter[selectedRosterCharacter[1]].texture, Roster.rosterCharacter[selectedRosterCharacter[1]].dmgTexture, Roster.rosterBust[selectedBust[1]].texture, Roster.rosterBust[selectedBust[1]].dmgTexture, gamepadIdx[1]);

            // With the fighters at (-200,0) and (200,0) the camera starts at (0,-300), and
            // MapDirector then eases it toward its own target.
            ScrollManager.scroll = (CharMgr.character[0].loc + CharMgr.character[1].loc) / 2f + new Vector2(0f, -300f);
            ScrollManager.zoom = -10f;

            RoundMgr.NewGame();
        }

        /// <summary>
        /// Same setup as NewGame, except that state is left unchanged and RoundMgr.NewRound is
        /// called instead of RoundMgr.NewGame.
        /// </summary>
        internal static void NewRound() {
            CharMgr.character[0].Init(new Vector2(-200f, 0f), Character.FACE_RIGHT, Roster.rosterCharacter[selectedRosterCharacter[0]].defIdx, Roster.rosterCharacter[selectedRosterCharacter[0]].texture, Roster.rosterCharacter[selectedRosterCharacter[0]].dmgTexture, Roster.rosterBust[selectedBust[0]].texture, Roster.rosterBust[selectedBust[0]].dmgTexture, gamepadIdx[0]);
            CharMgr.character[1].Init(new Vector2(200f, 0f), Character.FACE_LEFT, Roster.rosterCharacter[selectedRosterCharacter[1]].defIdx, Roster.rosterCharacter[selectedRosterCharacter[1]].texture, Roster.rosterCharacter[selectedRosterCharacter[1]].dmgTexture, Roster.rosterBust[selectedBust[1]].texture, Roster.rosterBust[selectedBust[1]].dmgTexture, gamepadIdx[1]);

            ScrollManager.scroll = (CharMgr.character[0].loc + CharMgr.character[1].loc) / 2f + new Vector2(0f, -300f);
            ScrollManager.zoom = -10f;

            RoundMgr.NewRound();
        }

        public static void Init() {
            gamepadIdx = new int[TOTAL_GAMEPADS];
            for (int i=0;i<TOTAL_GAMEPADS;i++) {
                gamepadIdx[i] = -1;
            }

            selectedRosterCharacter = new int[2];
            selectedBust = new int[2];
        }
    }
}
