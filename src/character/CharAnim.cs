/*
 * Advances a character's animation playback on each update and switches between named animations.
 * Update looks up the current animation by the anim index and moves frame forward at a base 30
 * frames per second. When frame passes the current keyframe's duration, it runs that keyframe's
 * script, updates triggers and steps key onward, wrapping at the end. SetAnimation turns a name
 * into an index by linear search, resets combat flags and the parent's script state, and can run
 * the first keyframe's script. CharDraw reads anim, key and frame directly to compute its blend
 * progress.
 */
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using xCharEdit.Character;

using ProjectFight.character.def;

namespace ProjectFight.character
{
    /// <summary>
    /// character animation
    /// </summary>
    public class CharAnim
    {
        #region "consts" 
        public const int MOUTH_FLAT = 0;
        public const int MOUTH_SAY = 1;
        public const int MOUTH_SMILE = 2;
        #endregion

        #region "characters (parent)"
        private Character c;
        #endregion

        #region "character anim vars"
        /// <summary>
        /// Index into the definition's animation array; Update falls back to 0 when the index
        /// yields no animation.
        /// </summary>
        public int anim;
        public string animName;
        /// <summary>
        /// Elapsed time within the current keyframe, counted in animation frames rather than
        /// seconds; any overshoot past a keyframe's duration carries into the next one.
        /// </summary>
        public float frame;
        public int key;

        /// <summary>
        /// Keyframe to blend toward: key + 1, or 0 when that keyframe has no positive duration, or
        /// -1 when the current keyframe is not lerped.
        /// </summary>
        public int nextKey;

		public int lastFrameIdx;

        public int mouth;
        public float blinkFrame;
        public float eyeFrame;
        public int eyePos;
#endregion

        /// <summary>
        /// Speed modifiers that only take effect while the current keyframe has lerp set;
        /// SetAnimation clears them when it switches animation.
        /// </summary>
        public bool slowAttack = false;
        public bool fastAttack = false;
        public bool fastDrawAttack = false;
        public bool airCombo = false;
        public bool canComboTurn;
        public bool friction;

        public CharAnim(Character c)
        {           
            //record the parent
            this.c = c;
        }

        public void Update(float frameTime)
        {
            //update main character animation
            xCharEdit.Character.Animation a = ProjectFight.character.def.CharDefMgr.charDefList[c.defIdx].GetAnimation(anim);

            // An invalid anim index resets playback to the first animation and skips the rest of
            // this update, so playback resumes on the next call.
            if (a == null)
            {
                anim = 0;
                return;
            }
            xCharEdit.Character.KeyFrame kf = a.GetKeyFrame(key);
            xCharEdit.Character.KeyFrame oldKf = a.GetKeyFrame(key);
            float oldFrame = frame;

            float animFPS = 30f;
            bool clearScriptQueue = false;

            if (fastAttack || slowAttack)
            {
                if (kf.lerp)
                {
                    // Both flags together cancel out: 30 * 2 * 0.5 = 30.
                    if (fastAttack)
                    {
                        animFPS = animFPS * 2f;
                    }
                    if (slowAttack)
                    {
                        animFPS = animFPS * 0.5f;
                    }
                }
            }

            //increment animation
            frame += frameTime * animFPS;
            // Captured before the trigger clock advances so UpdateTrigs can compare the old and
            // new values.
            float prevTrig = c.trigs.trigDelta;

            //sin operator for trigs in torso stretching from look direction
            c.trigs.trigDelta += Game1.frameTime;
            // The clock advances by the global Game1.frameTime, not the frameTime argument, and
            // subtracting the constant keeps it bounded.
            if (c.trigs.trigDelta > 62.831856f)
            {
                c.trigs.trigDelta -= 62.831856f;
            }

            // Forcing frame just past the duration makes every update flip to the next keyframe,
            // so the animation advances one keyframe per update.
            if (fastDrawAttack)
            {
                frame = kf.duration + 0.1f;
            }
            //flip to new frame
            if (frame > kf.duration)
            {
				lastFrameIdx = kf.frameRef;

                // Subtracting rather than zeroing keeps the overshoot: a duration of 4 with frame
                // 4.5 leaves 0.5 in the next keyframe.
                frame -= kf.duration;

                //reset the charge mode
                if (c.script.chargeMode != CharScript.CHARGE_NONE)
                {
                    c.script.chargeMode = CharScript.CHARGE_NONE;
                }
                // The finished keyframe's script runs before key advances; keyframe 0 is skipped
                // here because SetAnimation can already have run it as the starting script.
                if (key != 0 || clearScriptQueue)
                {
                    c.script.DoScript(oldKf, c);
                }

                //update triggers
            	c.trigs.UpdateTrigs(c.loc, c.scale, c.face, oldKf.frameRef, c, c.ID, prevTrig);

                //switch to new frame
                key++;
                kf = a.GetKeyFrame(key);
                if (key >= a.getKeyFrameArray().Length)
                {
                    key = 0;
                }
                // For a dying character, a zero-duration keyframe sends playback back to the
                // previous keyframe with frame set to its duration, so each later update flips
                // again and lands back on that keyframe.
                if (kf.duration == 0)
                {
                    if (c.dyingFrame > 0f)
                    {
                        //lock on last frame for a dying setup
                        key--;
                        kf = a.GetKeyFrame(key);
                        frame = kf.duration;
                    }
                }
            }
            else
            {
                // Between flips, triggers are updated only when the whole-frame part of frame
                // changes, e.g. from 2.9 to 3.1. The call passes the next keyframe's frame
                // reference and the fraction of the current keyframe already played.
                if ((int)oldFrame != (int)frame)
                {
                    int nextFrame = -1;
                    if (oldKf.lerp)
                    {
                        nextFrame = c.anim.key + 1;
                        if (a.GetKeyFrame(nextFrame).duration <= 0)
                        {
                            nextFrame = 0;
                        }
                        // Converts the chosen keyframe index into its frame reference, which is
                        // the value UpdateTrigs receives.
                        nextFrame = ProjectFight.character.def.CharDefMgr.charDefList[c.defIdx].GetAnimation(c.anim.anim).GetKeyFrame(nextFrame).frameRef;
                    }
                    //update triggers
                    c.trigs.UpdateTrigs(c.loc, c.scale, c.face, oldKf.frameRef, c, c.ID, true, nextFrame, oldFrame / oldKf.duration, prevTrig);
                }
            }

            //error!
            a = ProjectFight.character.def.CharDefMgr.charDefList[c.defIdx].GetAnimation(anim);
            // The animation is fetched again because a script run above may have called
            // SetAnimation and changed anim. A negative frame reference marks the end of the
            // keyframes: key returns to 0, and the start and end transition animations hand off to
            // their follow-ups.
            kf = a.GetKeyFrame(key);
            if (kf.frameRef < 0)
            {
                key = 0;
                if (animName == "advstart")
                {
                    SetAnimation("adv");
                }
                if (animName == "retstart")
                {
                    SetAnimation("ret");
                }
                if (animName == "advend")
                {
                    SetAnimation("idle");
                }
                if (animName == "retend")
                {
                    SetAnimation("idle");
                }
            }

            // nextKey is computed after any animation change so it matches the final anim and key.
            if (a.GetKeyFrame(key).lerp)
            {
                nextKey = key + 1;
                if (a.GetKeyFrame(nextKey).duration <= 0)
                {
                    nextKey = 0;
                }
            }
            else
            {
                nextKey = -1;
            }
        }

        /// <summary>
        /// Jumps playback to the start of keyframe i without running that keyframe's script;
        /// pending script gotos are cleared and ethereal is turned off.
        /// </summary>
        public void Gotoframe(int i)
        {
            c.ethereal = false;
            c.script.ClearGotos();
            key = i;
            frame = 0f;
        }

        public void SetAnimation(string newAnim)
        {
            SetAnimation(newAnim, false, true);
        }

        /// <summary>
        /// The torso, charge, friction, combo and goto resets happen on every call, even when
        /// newAnim is already playing and nothing is switched. The search does not stop at the
        /// first match, so with duplicate names the last match wins and the starting script runs
        /// once per match. An unknown name leaves anim unchanged.
        /// </summary>
        public void SetAnimation(string newAnim, bool overRide, bool doStartingScript)
        {
            c.trigs.torsoAngle = 0f;
            c.trigs.torsoGoalAngle = 0f;

            if (c.script.chargeMode != CharScript.CHARGE_NONE)
			{
				c.script.chargeMode = CharScript.CHARGE_NONE;
                c.script.chargeVal = 0f;
			}
			friction = true;
            airCombo = false;
            canComboTurn = true;

            c.script.rollGotoFrame = false;
            c.script.ClearGotos();
            if (newAnim != animName || overRide)
            {
                CharDef cDef = ProjectFight.character.def.CharDefMgr.charDefList[c.defIdx];
                for (int i = 0; i < cDef.GetAnimationArray().Length; i++)
                {
                    xCharEdit.Character.Animation a = cDef.GetAnimation(i);
                    if (a != null)
                    {
                        if (a.name == newAnim)
                        {
                            fastAttack = false;
                            fastDrawAttack = false;
                            slowAttack = false;
                            c.floating = false;
                            c.ethereal = false;
                            anim = i;
                            animName = newAnim;
                            key = 0;
                            frame = 0f;

                            if (doStartingScript)
                            {
                                c.script.DoScript(a.GetKeyFrame(key), c);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the index of the first animation named newAnim, or -1 when none matches, without
        /// touching playback.
        /// </summary>
        public int CheckAnim(string newAnim)
        {
            CharDef cDef = ProjectFight.character.def.CharDefMgr.charDefList[c.defIdx];
            for (int i = 0; i < cDef.GetAnimationArray().Length; i++)
            {
                xCharEdit.Character.Animation a = cDef.GetAnimation(i);
                if (a != null)
                {
                    if (a.name == newAnim)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }
}
