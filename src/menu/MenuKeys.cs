/*
 * Turns one player's gamepad input, plus a keyboard layout for IDs 0 and 1, into menu flags that
 * are true only on the frame an input is newly pressed. Update clears every flag, then compares
 * the current gamepad state with the one saved last call, and compares KeyboardMgr.ks against
 * KeyboardMgr.pks. It stores the gamepad state for the next call.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace ProjectFight.menu
{
    public class MenuKeys
    {
        /// <summary>
        /// Cast to PlayerIndex to pick the gamepad, and also picks the keyboard layout; IDs other
        /// than 0 and 1 get gamepad input only.
        /// </summary>
        private int ID;
        /// <summary>
        /// Gamepad state from the previous Update, used to detect the frame an input starts.
        /// </summary>
        private GamePadState pgs = new GamePadState();

        /// <summary>
        /// Each flag lasts for exactly one Update call, because Clear runs at its start.
        /// </summary>
        public Boolean keyLeft = false;
        public Boolean keyRight = false;
        public Boolean keyUp = false;
        public Boolean keyDown = false;
        public Boolean keyAccept = false;
        public Boolean keyCancel = false;

        public MenuKeys(int ID)
        {
            this.ID = ID;
        }

        public void Clear()
        {
            keyLeft = false;
            keyRight = false;
            keyUp = false;
            keyDown = false;
            keyAccept = false;
            keyCancel = false;
        }

        public void Update()
        {
            Clear();
            GamePadState gs = GamePad.GetState((PlayerIndex)ID);
            
            // Stick directions use a 0.3 threshold as edges: X going from -0.2 to -0.5 sets
            // keyLeft once, and holding it at -0.5 next frame does not, since pgs is then also
            // below -0.3.
            if (gs.ThumbSticks.Left.X < -0.3f)
                if (pgs.ThumbSticks.Left.X >= -0.3f)
                    keyLeft = true;

            if (gs.ThumbSticks.Left.X > 0.3f)
                if (pgs.ThumbSticks.Left.X <= 0.3f)
                    keyRight = true;

            // Positive thumbstick Y is up, so negative Y maps to keyDown.
            if (gs.ThumbSticks.Left.Y < -0.3f)
                if (pgs.ThumbSticks.Left.Y >= -0.3f)
                    keyDown = true;
            if (gs.ThumbSticks.Left.Y > 0.3f)
                if (pgs.ThumbSticks.Left.Y <= 0.3f)
                    keyUp = true;

            // && binds tighter than ||, so a fresh press of either A or Start sets keyAccept.
            if ((gs.Buttons.A == ButtonState.Pressed) && (pgs.Buttons.A == ButtonState.Released) || (gs.Buttons.Start == ButtonState.Pressed) && (pgs.Buttons.Start == ButtonState.Released))
                keyAccept = true;

            if ((gs.Buttons.B == ButtonState.Pressed) && (pgs.Buttons.B == ButtonState.Released))
                keyCancel = true;

            // Keyboard checks only ever set flags to true, so they add to the gamepad result
            // rather than replace it.
            if (ID == 0)
            {
                if (KeyboardMgr.ks.IsKeyDown(Keys.D) && KeyboardMgr.pks.IsKeyUp(Keys.D))
                    keyLeft = true;
                if (KeyboardMgr.ks.IsKeyDown(Keys.G) && KeyboardMgr.pks.IsKeyUp(Keys.G))
                    keyRight = true;
                if (KeyboardMgr.ks.IsKeyDown(Keys.R) && KeyboardMgr.pks.IsKeyUp(Keys.R))
                    keyUp = true;
                if (KeyboardMgr.ks.IsKeyDown(Keys.F) && KeyboardMgr.pks.IsKeyUp(Keys.F))
                    keyDown = true;
                if (KeyboardMgr.ks.IsKeyDown(Keys.Q) && KeyboardMgr.pks.IsKeyUp(Keys.Q))
                    keyAccept = true;
                if (KeyboardMgr.ks.IsKeyDown(Keys.W) && KeyboardMgr.pks.IsKeyUp(Keys.W))
                    keyCancel = true;
            }
            else if (ID == 1)
            {
                if (KeyboardMgr.ks.IsKeyDown(Keys.Left) && KeyboardMgr.pks.IsKeyUp(Keys.Left))
                    keyLeft = true;
                if (KeyboardMgr.ks.IsKeyDown(Keys.Right) && KeyboardMgr.pks.IsKeyUp(Keys.Right))
                    keyRight = true;
                if (KeyboardMgr.ks.IsKeyDown(Keys.Up) && KeyboardMgr.pks.IsKeyUp(Keys.Up))
                    keyUp = true;
                if (KeyboardMgr.ks.IsKeyDown(Keys.Down) && KeyboardMgr.pks.IsKeyUp(Keys.Down))
                    keyDown = true;

                if (KeyboardMgr.ks.IsKeyDown(Keys.L) && KeyboardMgr.pks.IsKeyUp(Keys.L))
                    keyAccept = true;
                if (KeyboardMgr.ks.IsKeyDown(Keys.OemSemicolon) && KeyboardMgr.pks.IsKeyUp(Keys.OemSemicolon))
                    keyCancel = true;
            }

            // Saved after all checks so the next call compares against this frame.
            pgs = gs;
        }
    }
}
