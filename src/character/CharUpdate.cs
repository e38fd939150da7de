/*
 * Advances a character each frame. Move applies horizontal velocity, ground friction, gravity and
 * landing, and then UpdateInput turns held keys into velocity and animation changes for
 * movement-type animations. Because Move runs first, velocity set by input only moves the
 * character on the next call. Animation states are chosen and compared by name string.
 */
using Microsoft.Xna.Framework.Input;
using ProjectFight.audio;
using Microsoft.Xna.Framework;
using ProjectFight.director;

namespace ProjectFight.character {
    /// <summary>
    /// this is the character update class
    /// </summary>
    public class CharUpdate {

        public float chargeVal;
        private Character c;

        public CharUpdate(Character c) {
            this.c = c;
        }

        internal void Update(float frameTime) {
            Move(frameTime);
            UpdateInput(frameTime);
        }

        private void Move(float frameTime) {
            // All steps in Move are sized by Game1.frameTime.
            c.loc.X += c.traj.X * Game1.frameTime;
            switch (c.state) {
                default:
                    break;
                case Character.STATE_GROUND: {

                        // Friction moves speed toward zero at FRICTION per second and clamps at
                        // zero, so it never reverses direction. For example, speed 100 with a step
                        // of 150 becomes -50 and is clamped to 0; the second check then sees 0 and
                        // leaves it.
                        if (c.traj.X > 0) {
                            c.traj.X -= Game1.frameTime * GameStateManager.FRICTION;
                            if (c.traj.X < 0) {
                                c.traj.X = 0;
                            }
                        }
                        if (c.traj.X < 0) {
                            c.traj.X += Game1.frameTime * GameStateManager.FRICTION;
                            if (c.traj.X > 0) {
                                c.traj.X = 0;
                            }
                        }
                    } break;
                case Character.STATE_AIR: {
                        // Gravity of 3500 per second adds downward speed. Y grows downward and the
                        // ground is at Y 0, so any Y above 0 means the character has landed.
                        c.traj.Y += Game1.frameTime * 3500;
                        c.loc.Y += Game1.frameTime * c.traj.Y;
                        // Landing snaps the character to the ground line and switches to ground
                        // state before the landing animation is chosen.
                        if (c.loc.Y > 0) {
                            c.loc.Y = 0;
                            c.state = Character.STATE_GROUND;
                            switch (c.anim.animName) {
                                case "smashed": {
                                        // A smashed fighter keeps its animation when landing, and a
                                        // dying one its death; any other animation plays "land" with
                                        // a footstep. All keep 30% of horizontal speed.
                                        c.anim.SetAnimation("smashed", true, false);
                                        c.traj.X *= 0.3f;
                                    } break;
                                case "death": {
                                        c.traj.X *= 0.3f;
                                    } break;

                                default: {
                                        Sound.PlaySnd("footstep");
                                        c.anim.SetAnimation("land");
                                        c.traj.X *= 0.3f;
                                    } break;
                            }
                        }
                    } break;
            }
        }

        private void UpdateInput(float frameTime) {
            // Walking speed used in both directions; the stagger push uses 65 percent of it.
            float addSpeed = 170;

            // While the round locks keys, inputs are cleared so none of the key checks below fire;
            // the staggered push still applies.
            if(ProjectFight.director.round.RoundMgr.LockKeys())
            {
                c.keys.Clear();
            }
            switch (c.anim.animName) {
                case "staggered":
                    {
                        // Pushes opposite the facing direction: 170 * -0.65 = -110.5 when facing
                        // right, and +110.5 when facing left.
                        c.traj.X = addSpeed * -0.65f * ((c.face == Character.FACE_LEFT) ? -1 : 1);
                    } break;
                case "idle":
                case "adv":
                case "ret":
                case "advstart":
                case "retstart":
                case "advend":
                case "retend":
                    {
                        // Right is checked after left, so with both held the speed ends at +170.
                        // Pressing toward the facing side advances and pressing away retreats;
                        // with both keys held, both transition switches can run in the same call.
                        if (c.keys.keyLeft || c.keys.keyRight) {
                            if (c.keys.keyLeft) {
                                c.traj.X = -addSpeed;
                            }
                            if (c.keys.keyRight) {
                                c.traj.X = addSpeed;
                            }
                            // From idle or the end of an advance, a new advance starts; a retreat
                            // in progress is ended.
                            if (c.keys.keyLeft && c.face == Character.FACE_LEFT || c.keys.keyRight && c.face == Character.FACE_RIGHT) {
                                switch (c.anim.animName) {
                                    case "idle":
                                    case "advend": {
                                            c.anim.SetAnimation("advstart");
                                        } break;
                                    case "ret":
                                    case "retstart":
                                        {
                                            c.anim.SetAnimation("retend");
                                        } break;
                                }
                            }
                            // From idle or the end of a retreat, a retreat starts; an advance in
                            // progress is ended, and an ongoing retreat is left as is.
                            if (c.keys.keyLeft && c.face == Character.FACE_RIGHT || c.keys.keyRight && c.face == Character.FACE_LEFT) {
                                switch (c.anim.animName) {
                                    case "idle":
                                    case "retend":
                                        {
                                            c.anim.SetAnimation("retstart");
                                        } break;
                                    case "ret":
                                        break;
                                    case "adv":
                                    case "advstart":
                                        {
                                            c.anim.SetAnimation("advend");
                                        } break;

                                }
                            }
                        }
                        else {
                            // With no direction held, an advance or retreat in progress goes to
                            // its end animation. Speed is not zeroed here; it decays through
                            // friction in Move.
                            switch (c.anim.animName) {
                                case "adv": {
                                        c.anim.SetAnimation("advend");
                                    } break;
                                case "ret":
                                    {
                                        c.anim.SetAnimation("retend");
                                    } break;
                            }
                        }
                        // Action keys are checked after movement in a fixed order, each calling
                        // SetAnimation, so they come after any movement animation chosen above.
                        if (c.keys.keyAttack) {
                            c.anim.SetAnimation("attack");
                        }
                        if (c.keys.keyBump) {
                            c.anim.SetAnimation("bump");
                        }
                        if (c.keys.keyKick) {
                            c.anim.SetAnimation("kick");
                        }
                        if (c.keys.keyJumpToward) {
                            c.anim.SetAnimation("foredart");
                        }
                        if (c.keys.keyJumpAway) {
                            c.anim.SetAnimation("backdart");
                        }
                        // Dart chooses forward or back by comparing the held direction with
                        // facing: the key toward the facing side gives foredart.
                        if (c.keys.keyDart) {
                            //this is for direction


                            if (c.face == Character.FACE_LEFT) {
                                if (c.keys.keyLeft) {
                                    c.anim.SetAnimation("foredart");
                                }
                                if (c.keys.keyRight) {
                                    c.anim.SetAnimation("backdart");
                                }
                            }
                            else {
                                if (c.keys.keyLeft) {
                                    c.anim.SetAnimation("backdart");
                                }
                                if (c.keys.keyRight) {
                                    c.anim.SetAnimation("foredart");
                                }
                            }
                        }
                    } break;
                // Landing accepts only the three attacks, not movement or darts.
                case "land": {
                        //land has the ability to redirect
                        if (c.keys.keyAttack) {
                            c.anim.SetAnimation("attack");
                        }
                        if (c.keys.keyBump) {
                            c.anim.SetAnimation("bump");
                        }
                        if (c.keys.keyKick) {
                            c.anim.SetAnimation("kick");
                        }
                    } break;
            }
        }
    }
}
