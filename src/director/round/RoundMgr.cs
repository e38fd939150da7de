/*
 * A static state machine that Update drives once a tick, adding frameTime to a timer and moving on
 * when a state's time runs out. EndRound records a win, starts slow time and picks round over or
 * match over. Round over then hands back to GameStateManager.NewRound, and match over hands back
 * to the menu.
 */
namespace ProjectFight.director.round {
    /// <summary>
    /// Runs a match as rounds: an opening with the keys locked, the fight, then a pause once a
    /// round or the match is decided.
    /// </summary>
    public class RoundMgr {
        public const int STATE_OPENING = 2;
        public const int STATE_FIGHTING = 3;
        public const int STATE_ROUND_OVER = 4;
        public const int STATE_MATCH_OVER = 5;

        public const int ROUNDS_TO_WIN = 2;

        const float OPENING_TIME = 1.5f;
        const float ROUND_OVER_TIME = 3f;
        const float MATCH_OVER_TIME = 5f;

        public static int state;
        /// <summary>
        /// Indexed by player 0 or 1, so EndRound's winner must be one of these.
        /// </summary>
        public static int[] wins = new int[2];
        static int winner;
        static float frame;

        public static void NewGame() {
            wins = new int[2];
            NewRound();
        }

        public static void NewRound() {
            state = STATE_OPENING;
            // Restarts the timer so the opening lasts its full time.
            frame = 0f;
            MapBlood.Reset();
            ProjectFight.particles.ParticleManager.Reset();
        }

        /// <summary>
        /// Only the first call in a round counts.
        /// </summary>
        public static void EndRound(int winner) {
            if (state == STATE_ROUND_OVER || state == STATE_MATCH_OVER) {
                return;
            }
            RoundMgr.winner = winner;
            wins[winner]++;
            // Game1 quarters frameTime while slowTime is positive, and frame advances by
            // frameTime, so a pause of 3 seconds takes longer in real time while slow time runs.
            GameStateManager.slowTime = 1f;
            frame = 0f;
            // Example: a first win gives 1, so ROUND_OVER; a second win for the same player
            // reaches 2, so MATCH_OVER.
            state = wins[winner] >= ROUNDS_TO_WIN ? STATE_MATCH_OVER : STATE_ROUND_OVER;
        }

        public static void Update() {
            frame += Game1.frameTime;
            switch (state) {
                case STATE_OPENING:
                    if (frame > OPENING_TIME) {
                        state = STATE_FIGHTING;
                    }
                    break;
                case STATE_ROUND_OVER:
                    if (frame > ROUND_OVER_TIME) {
                        GameStateManager.NewRound();
                    }
                    break;
                case STATE_MATCH_OVER:
                    if (frame > MATCH_OVER_TIME) {
                        ProjectFight.menu.MenuMgr.TransitionBackIn();
                    }
                    break;
            }
        }

        public static int GetFinalWinner() {
            // Gives -1 until the match is decided.
            return state == STATE_MATCH_OVER ? winner : -1;
        }

        public static bool LockKeys() {
            // Also true after a deciding hit, so fighters cannot act during the round-over and
            // match-over pauses.
            return state != STATE_FIGHTING;
        }
    }
}
