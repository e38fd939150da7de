/*
 * Holds a character's per-key script state: jump targets for input-driven branches, indexed by the
 * GOTOKEY constants, and the last input category seen. DoScript runs a key frame's script
 * commands, which set targets, movement, flags, sounds and animation jumps. UpdateGotos then
 * matches the keys pressed against those targets and calls Gotoframe on the character's animation.
 * A -1 in gotos means no target for that input, and ClearGotos resets every target along with the
 * remembered key.
 */
using ZalvitixWin.chars.script;
namespace ProjectFight.character {
    /// <summary>
    /// this handles the script for one CharKeyFrame
    /// </summary>
    public class CharScript {

        /// <summary>
        /// Indices into gotos. TOTAL_GOTOS sizes that array, so each index constant must stay below
        /// it.
        /// </summary>
        public const int GOTOKEY_NONE=0;
        public const int GOTOKEY_ATTACK=1;
        public const int GOTOKEY_UPPER=2;
        public const int GOTOKEY_LOWER=3;
        public const int GOTOKEY_CHARGE = 4;
        public const int GOTOKEY_RELEASE = 5;
        public const int TOTAL_GOTOS = 6;

        /// <summary>
        /// Frame target for each input kind; -1 means that input does nothing during this key. The
        /// constructor fills every slot with -1.
        /// </summary>
        public int[] gotos = new int[TOTAL_GOTOS];

        /// <summary>
        /// 1 attack, 2 Upper , 3 Lower
        /// </summary>
        public int lastKey;

        public bool rollGotoFrame;

        /// <summary>
        /// Values stored into chargeMode by script codes 70 and 71.
        /// </summary>
        public const int CHARGE_NONE = 0;
        public const int CHARGE_ATK = 1;
        public const int CHARGE_STRONG=2;
        public int chargeMode;
        public float chargeVal;

        public CharScript() {
            for (int a = 0; a < gotos.Length; a++) {
                gotos[a] = -1;
            }
        }

        /// <summary>
        /// this resolves the keys pressed with gotos
        /// </summary>
        public void UpdateGotos(Character c,CharKeys charKeys) {
            // The checks run in order, and each later match overwrites lastKey. Attack with both
            // up and down held therefore ends as GOTOKEY_LOWER, and a set release target wins
            // whenever attack is not pressed. lastKey is not reset here, so an input stays
            // remembered across calls until a matching target appears or ClearGotos runs.
            if (charKeys.keyAttack) {
                lastKey = GOTOKEY_ATTACK;
            }
            // Attack with down maps to GOTOKEY_UPPER and attack with up to GOTOKEY_LOWER.
            if (charKeys.keyAttack && charKeys.keyDown) {
                lastKey = GOTOKEY_UPPER;
            }
            if (charKeys.keyAttack && charKeys.keyUp) {
                lastKey = GOTOKEY_LOWER;
            }
            // Charge is chosen once a charge target exists and the held-attack input is no longer
            // held.
            if (gotos[GOTOKEY_CHARGE] > -1 && charKeys.keyHoldAttack == false) {
                lastKey = GOTOKEY_CHARGE;
            }
            if (gotos[GOTOKEY_RELEASE] > -1 && charKeys.keyAttack == false) {
                lastKey = GOTOKEY_RELEASE;
            }
            // While a charge target exists, the character's c.update.chargeVal, which is separate
            // from this class's chargeVal, accumulates frame time and is capped at 1.
            if (gotos[GOTOKEY_CHARGE] > -1) {
                c.update.chargeVal += Game1.frameTime;
                if (c.update.chargeVal > 1) {
                    c.update.chargeVal = 1;
                }
            }
            if (lastKey != GOTOKEY_NONE) {
                if (gotos[lastKey] > -1) {
                    // A charge match does not use its stored target: it advances to the key after
                    // the current one and returns. Any other match jumps to its stored target.
                    if (lastKey == GOTOKEY_CHARGE) {
                        //do charge
                        c.anim.Gotoframe(c.anim.key+1);
                        return;
                    }
                    c.anim.Gotoframe(gotos[lastKey]);
                }
            }
        }


        /// <summary>
        /// this is done when gotoframeing happens
        /// </summary>
        public void ClearGotos() {
            lastKey = GOTOKEY_NONE;
            for (int a = 0; a < gotos.Length; a++) {
                gotos[a] = -1;
            }
        }

        /////////
        /// char script command
        /////////
        public bool DoScript(xCharEdit.Character.KeyFrame k, Character c) {
            // Runs each non-null command of key frame k in slot order. It returns whether any
            // command was present, not whether a jump happened. Codes 2 and 85, and codes 66, 67
            // and 68 when their coin toss succeeds, jump the animation and set stop; stop ends the
            // loop, so the key's later commands do not run.
            bool stop = false;
            bool foundScript = false;
            for (int sei = 0; sei < k.GetScriptCommandArray().Length; sei++) {
                ScriptCommand scriptCommand = k.GetScriptCommand(sei);
                if (scriptCommand != null) {
                    foundScript = true;
                    switch (scriptCommand.command) {
                        case 70:
                            chargeMode = CHARGE_ATK;
                            break;
                        case 71:
                            chargeMode = CHARGE_STRONG;
                            break;
                        case 17:
                            // Installs the charge target and restarts charge accumulation from 0;
                            // UpdateGotos then raises the charge while the target stays set.
                            gotos[GOTOKEY_CHARGE] = scriptCommand.iParam;
                            c.update.chargeVal = 0;
                            break;
                        case 15:
                            // iParam is in tenths: 25 gives a quake value of 2.5 at the
                            // character's location.
                            ProjectFight.director.QuakeManager.SetQuake(scriptCommand.iParam / 10f,c.loc);
                            break;
                        case 0:
                            c.JoyJump();
                            break;
                        case 3:
                            c.SetJump(scriptCommand.iParam);
                            break;
                        case 90:
                            c.anim.friction = false;
                            break;
                        case 91:
                            c.anim.friction = true;
                            break;
                        case 33:
                            // Same call as code 3 with the sign inverted; this code also clears
                            // floating.
                            c.SetJump(-scriptCommand.iParam);
                            c.floating = false;
                            break;
                        case 9:
                            ClearGotos();
                            break;
                        case 31:
                            ProjectFight.audio.Sound.PlaySnd(scriptCommand.sParam);
                            break;
                        case 10:
                            c.floating = true;
                            break;
                        case 18:
                            c.floating = false;
                            break;
                        case 11:
                            // Starts the dying count only when it is not already running, so
                            // repeated commands do not restart it.
                            if (c.dyingFrame <= 0) {
                                c.dyingFrame = 1;
                            }
                            break;
                        case 60:
                            // Codes 60 and 6 both point the attack, lower and upper inputs at the
                            // same target.
                            gotos[GOTOKEY_ATTACK] = scriptCommand.iParam;
                            gotos[GOTOKEY_LOWER] = scriptCommand.iParam;
                            gotos[GOTOKEY_UPPER] = scriptCommand.iParam;
                            break;
                        case 84:
                            c.anim.airCombo = true;
                            break;
                        case 88:
                            c.anim.canComboTurn = false;
                            break;
                        case 89:
                            c.anim.canComboTurn = true;
                            break;
                        case 61:
                            gotos[GOTOKEY_UPPER] = scriptCommand.iParam;
                            break;
                        case 99:
                            gotos[GOTOKEY_LOWER] = scriptCommand.iParam;
                            break;
                        case 53:
                            gotos[GOTOKEY_RELEASE] = scriptCommand.iParam;
                            break;
                        case 6:
                            gotos[GOTOKEY_ATTACK] = scriptCommand.iParam;
                            gotos[GOTOKEY_LOWER] = scriptCommand.iParam;
                            gotos[GOTOKEY_UPPER] = scriptCommand.iParam;
                            break;
                        case 12:
                            c.ethereal = true;
                            break;
                        case 13:
                            c.ethereal = false;
                            break;
                        case 38:
                            c.vox.Jab();
                            break;
                        case 39:
                            c.vox.Fierce();
                            break;
                        case 40:
                            c.vox.Hit();
                            break;
                        case 41:
                            c.vox.Die();
                            break;
                        case 44:
                            c.vox.Scream();
                            break;
                        case 42:
                            c.vox.Laugh();
                            break;
                        case 43:
                            c.vox.Growl();
                            break;
                        case 4:
                            if (c.face == Character.FACE_RIGHT) {
                                // Sets horizontal speed toward the facing direction: positive when
                                // facing right, negative when facing left.
                                c.traj.X = scriptCommand.iParam;
                            } else {
                                c.traj.X = scriptCommand.iParam * -1f; 
                            }
                            if (c.update.chargeVal > 0) {
                                // Charge multiplies the speed by up to 16. For example, chargeVal
                                // 0.5 gives 1 + 7.5 = 8.5, so iParam 200 while facing left becomes
                                // -1700.
                                c.traj.X *= 1+c.update.chargeVal*15f;
                            }
                            break;
                        case 58:
                            // Same as code 4, but applied only while the character is on the
                            // ground.
                            if (c.state == Character.STATE_GROUND) {
                                if (c.face == Character.FACE_RIGHT)
                                {
                                    c.traj.X = scriptCommand.iParam;
                                }
                                else
                                {
                                    c.traj.X = scriptCommand.iParam * -1f;
                                }
                                if (c.update.chargeVal > 0)
                                {
                                    c.traj.X *= 1 + c.update.chargeVal * 15f;
                                }
                            }
                            break;
                        case 5:
                            // Opposite sign to code 4, so the character moves away from the facing
                            // direction, with no charge boost.
                            if (c.face == Character.FACE_LEFT) {
                                c.traj.X = scriptCommand.iParam;
                            } else {
                                c.traj.X = scriptCommand.iParam * -1; 
                            }
                            break;
                        case 19:
                            if (c.keys.keyUp == false) {
                                // continue moves on to the next command, so without up held this
                                // command is skipped.
                                continue;
                            }
                            // Writes the key index directly instead of calling Gotoframe.
                            c.anim.key = scriptCommand.iParam;
                            break;
                        case 85:
                            // Jumps only while the character still has hit points.
                            if (c.hp > 0) {
                                c.anim.Gotoframe(scriptCommand.iParam);
                                stop = true;
                            }
                            break;
                        case 66:
                            // Codes 66, 67 and 68 jump with chances of 0.25, 0.5 and 0.75; a
                            // failed toss lets the remaining commands run.
                            if (ProjectTower.Rand.CoinToss(0.25f) == true) {
                                c.anim.Gotoframe(scriptCommand.iParam);
                                stop = true;
                            }
                            break;
                        case 67:
                            if (ProjectTower.Rand.CoinToss(0.5f) == true) {
                                c.anim.Gotoframe(scriptCommand.iParam);
                                stop = true;
                            }
                            break;
                        case 68:
                            if (ProjectTower.Rand.CoinToss(0.75f) == true) {
                                c.anim.Gotoframe(scriptCommand.iParam);
                                stop = true;
                            }
                            break;
                        case 20:
                            if (c.keys.keyDown == false) {
                                continue;
                            }
                            c.anim.key = scriptCommand.iParam;
                            break;
                        case 7:
                            gotos[GOTOKEY_LOWER] = scriptCommand.iParam;
                            break;
                        case 8:
                            gotos[GOTOKEY_UPPER] = scriptCommand.iParam;
                            break;
                        case 1:
                            c.anim.SetAnimation(scriptCommand.sParam);
                            // Set to -1 after changing animation, so the animator's next step
                            // lands on key 0.
                            c.anim.key = -1;
                            break;
                        case 2:
                            // Unconditional jump; stop ends the command loop after this command.
                            stop = true;
                            c.anim.Gotoframe(scriptCommand.iParam);
                            break;
                    }
                }
                if (stop) {
                    break;
                }
            }
            return foundScript;
        }
    }
}
