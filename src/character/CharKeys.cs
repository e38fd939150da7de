/*
 * Turns one player's gamepad, plus a fixed keyboard layout for players 0 and 1, into action flags
 * for each update, and detects double-tap jumps. Update clears every flag first. It sets press
 * flags only on the update a button goes from released to pressed, sets hold and direction flags
 * while input is held, and stores the pad state in pgs for the next comparison. Directional
 * presses are turned into toward, away or down relative to the parent's facing and pushed into
 * inputQueue. Two toward or two away presses inside a 0.25 second window set the jump flags.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace ProjectFight.character
{
    public class CharKeys
    {
        /// <summary>
        /// Press flags last one update per press; the keyHold flags stay true while the pad button
        /// is down.
        /// </summary>
        public bool keyAttack = false;
        public bool keyBump = false;
        public bool keyKick = false;
        public bool keyDart = false;
        public bool keyLeft = false;
        public bool keyRight = false;
        public bool keyUp = false;
        public bool keyDown = false;
        public bool keyHoldAttack = false;
        public bool keyHoldBump = false;
        public bool keyHoldKick = false;

        public bool keyJumpAway = false;
        public bool keyJumpToward = false;

        public void Clear()
        {
            keyAttack = false;
            keyBump = false;
            keyKick = false;
            keyDart = false;

            keyHoldAttack = false;
            keyHoldBump = false;
            keyHoldKick = false;
            keyLeft = false;
            keyRight = false;
            keyUp = false;
            keyDown = false;

            keyJumpToward = false;
            keyJumpAway = false;
        }

        /// <summary>
        /// Codes stored in inputQueue; a press with no direction code is never queued.
        /// </summary>
        private const int KEY_AWAY = 0;
        private const int KEY_TOWARD = 1;
        private const int KEY_DOWN = 2;

        private Character c;
        public GamePadState pgs;

        private const int MAX_INPUT_KEYS = 16;
        /// <summary>
        /// Most recent directional press first; older entries shift toward the end and the oldest
        /// drops off.
        /// </summary>
        public int[] inputQueue;
        /// <summary>
        /// Counts presses since the window last ran out. The queue itself is never cleared, so this
        /// count stops stale entries from forming a double tap.
        /// </summary>
        public int inputCount = 0;
        /// <summary>
        /// Seconds left for the next directional press to join the current sequence.
        /// </summary>
        private float inputWindow = 0;

        public CharKeys(Character c)
        {
            inputQueue = new int[MAX_INPUT_KEYS];

            //record the parent
            this.c = c;
        }

        /// <summary>
        /// Meant to run once per update: pgs holds the previous call's pad state, so skipping or
        /// repeating calls changes which presses are detected.
        /// </summary>
        public void Update(int gamepadIdx)
        {
            GamePadState currentGamepadState = GamePad.GetState((PlayerIndex)gamepadIdx);

            Clear();
            if (currentGamepadState.Buttons.X == ButtonState.Pressed)
            {
                if (pgs.Buttons.X == ButtonState.Released)
				{
					keyAttack = true;
				}
            }
            if (currentGamepadState.Buttons.A == ButtonState.Pressed)
            {
                if (pgs.Buttons.A == ButtonState.Released)
				{
					keyBump = true;
				}
            }
            if (currentGamepadState.Buttons.Y == ButtonState.Pressed)
            {
                if (pgs.Buttons.Y == ButtonState.Released)
				{
					keyKick = true;
				}
            }
            if (currentGamepadState.Buttons.B == ButtonState.Pressed)
            {
                if (pgs.Buttons.B == ButtonState.Released)
				{
					keyDart = true;
				}
            }

            if (currentGamepadState.Buttons.X == ButtonState.Pressed)
			{
				keyHoldAttack = true;
			}
            if (currentGamepadState.Buttons.A == ButtonState.Pressed)
			{
				keyHoldBump = true;
			}
            if (currentGamepadState.Buttons.Y == ButtonState.Pressed)
			{
				keyHoldKick = true;
			}
            // The stick sets direction flags past ±0.3, and the keyboard keys below can also set
            // them.
            if (currentGamepadState.ThumbSticks.Left.X < -.3f)
            {
                keyLeft = true;
            }
            if (currentGamepadState.ThumbSticks.Left.X > .3f)
            {
                keyRight = true;
            }
            if (currentGamepadState.ThumbSticks.Left.Y < -.3f)
            {
                keyDown = true;
            }
            if (currentGamepadState.ThumbSticks.Left.Y > .3f)
            {
                keyUp = true;
            }

            // A stick push counts as a press when it crosses the 0.3 dead zone.
            bool leftPress = (currentGamepadState.ThumbSticks.Left.X < -.3f && pgs.ThumbSticks.Left.X >= -.3f);
            bool rightPress = (currentGamepadState.ThumbSticks.Left.X > .3f && pgs.ThumbSticks.Left.X <= .3f);

            bool downPress = (currentGamepadState.ThumbSticks.Left.Y < -.3f && pgs.ThumbSticks.Left.Y >= -.3f);

            // Keyboard input is merged only for pads 0 and 1 and has no hold or dart keys; key
            // presses compare KeyboardMgr's ks against pks.
            if (gamepadIdx == 0)
			{
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.D))
				{
					keyLeft = true;
				}
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.G))
				{
					keyRight = true;
				}
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.R))
				{
					keyUp = true;
				}
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.F))
				{
					keyDown = true;
				}

				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.D) && !ProjectFight.menu.KeyboardMgr.pks.IsKeyDown(Keys.D))
				{
					leftPress = true;
				}
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.G) && !ProjectFight.menu.KeyboardMgr.pks.IsKeyDown(Keys.G))
				{
					rightPress = true;
				}
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.F) && !ProjectFight.menu.KeyboardMgr.pks.IsKeyDown(Keys.F))
				{
					downPress = true;
				}
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.Q) && !ProjectFight.menu.KeyboardMgr.pks.IsKeyDown(Keys.Q))
				{ 
					keyBump = true;
				}
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.W) && !ProjectFight.menu.KeyboardMgr.pks.IsKeyDown(Keys.W))
				{ 
					keyAttack = true;
				}
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.E) && !ProjectFight.menu.KeyboardMgr.pks.IsKeyDown(Keys.E))
				{ 
					keyKick = true;
				}
			}
			else if (gamepadIdx == 1)
			{
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.Left))
				{
					keyLeft = true;
				}
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.Right))
				{
					keyRight = true;
				}
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.Up))
				{
					keyUp = true;
				}
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.Down))
				{
					keyDown = true;
				}

				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.Left) && !ProjectFight.menu.KeyboardMgr.pks.IsKeyDown(Keys.Left))
				{
					leftPress = true;
				}
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.Right) && !ProjectFight.menu.KeyboardMgr.pks.IsKeyDown(Keys.Right))
				{
					rightPress = true;
				}
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.Down) && !ProjectFight.menu.KeyboardMgr.pks.IsKeyDown(Keys.Down))
				{
					downPress = true;
				}
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.L) && !ProjectFight.menu.KeyboardMgr.pks.IsKeyDown(Keys.L))
				{
					keyBump = true;
				}
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.OemSemicolon) && !ProjectFight.menu.KeyboardMgr.pks.IsKeyDown(Keys.OemSemicolon))
				{
					keyAttack = true;
				}
				if (ProjectFight.menu.KeyboardMgr.ks.IsKeyDown(Keys.OemQuotes) && !ProjectFight.menu.KeyboardMgr.pks.IsKeyDown(Keys.OemQuotes))
				{
					keyKick = true;
				}
			}

            int keyCode = -1;
            // Left while facing left or right while facing right counts as toward; down beats both
            // as it is checked last.
            if ((rightPress && c.face == Character.FACE_RIGHT) || (leftPress && c.face == Character.FACE_LEFT))
            {
                keyCode = KEY_TOWARD;
            }
            if ((rightPress && c.face == Character.FACE_LEFT) || (leftPress && c.face == Character.FACE_RIGHT))
            {
                keyCode = KEY_AWAY;
            }
            if (downPress)
            {
                keyCode = KEY_DOWN;
            }

            // Each directional press restarts the 0.25 second window.
            if (keyCode != -1)
            {
                //add the next key
                for (int i = inputQueue.Length - 1; i > 0; i--)
                {
                    inputQueue[i] = inputQueue[i - 1];
                }
                inputQueue[0] = keyCode;
                inputWindow = 0.25f;
                inputCount++;
            }

            //update input window
            inputWindow -= Game1.frameTime;
            // When the window runs out the count resets, so both presses of a double tap must fall
            // within 0.25 s of each other: toward at t = 0 and again at t = 0.2 gives a count of 2
            // and sets keyJumpToward.
            if (inputWindow <= 0)
            {
                inputCount = 0;
            }
            if (inputWindow > 0)
            {
                // The jump flag is set again on every update while the window lasts, not only on
                // the second press, and a down press between two toward presses breaks the pair.
                if (inputQueue[0] == KEY_TOWARD && inputQueue[1] == KEY_TOWARD && inputCount >= 2)
                {
                    keyJumpToward = true;
                }

                if (inputQueue[0] == KEY_AWAY && inputQueue[1] == KEY_AWAY && inputCount >= 2)
                {
                    keyJumpAway = true;
                }
            }

            pgs = currentGamepadState;
        }

    }
}
