/*
 * Fires effects from trigger parts in a character's animation frame. A part whose idx is 1000 or
 * more carries trigger type idx - 1000, and its position, rotation and scale decide where sounds
 * and particles spawn. The short UpdateTrigs overload fires every trigger of one frame once. The
 * long overload, in continuous mode, fires only drip and spray triggers and blends their placement
 * toward the next frame. Frame data comes from CharDefMgr.charDefList, which must be loaded first.
 */
using System;
using Microsoft.Xna.Framework;
using xCharEdit;
using xCharEdit.Character;
using ProjectFight.particles;
using static ProjectTower.SpriteTools;

namespace ProjectFight.character {
    /// <summary>
    /// this class handles triggering based on frame lcoations
    /// </summary>
    public class CharTrigs {


        /// <summary>
        /// Phase for the spray's speed wobble, read through c.trigs.trigDelta whenever a spray
        /// fires.
        /// </summary>
        public float trigDelta;
        public int lastFlame;
        public int lastFlameAux;
        public float torsoAngle;
        public float torsoGoalAngle;


        private Character c;

        public CharTrigs(Character c) {
            this.c = c;
        }


        #region generic triggering
        /// <summary>
        /// Non-continuous call with no next frame and zero progress, so every trigger part fires
        /// once at its frame position.
        /// </summary>
        public void UpdateTrigs(Vector2 loc, float scale, int face, int frameIdx,Character c,int ID,float pDelta) {
            UpdateTrigs(loc, scale, face, frameIdx, c, ID, false, -1, 0,pDelta);
        }

        /// <summary>
        /// When continuous, only drips and spray triggers fire. They are interpolated toward frame
        /// next by prog.
        /// </summary>
        public void UpdateTrigs(Vector2 loc, float scale, int face, int frameIdx,Character c, int ID, bool continuous,
            int next, float prog,float pDelta)
        {
            // Uses the character passed in as c, which hides the field of the same name inside
            // this method.
            CharDef cDef = ProjectFight.character.def.CharDefMgr.charDefList[c.defIdx];

            Frame f = cDef.GetFrame(frameIdx);
            for (int i = 0; i < f.parts; i++)
            {
                Part p=f.part[i];
                bool doTrig = true;
                if (continuous)
                {
                    doTrig = false;

                    // In continuous mode only drip and spray types stay enabled; parts below 1000
                    // are skipped anyway by the check that follows.
                    int type = p.idx - 1000;
                    if (type == Triggers.TRIGGER_DRIPS || type == Triggers.TRIGGER_SPRAY)
                    {
                        doTrig = true;
                    }
                }
                if (p.idx >= 1000)
                {

                    if (doTrig)
                    {
                        float rot = p.rotation;
                        Vector2 pos = new Vector2(p.location.X * scale, p.location.Y * scale) + loc;
                        Vector2 sca = p.scaling * scale;

                        //reverse the rotation and x 
                        if (face == Character.FACE_RIGHT)
                        {
                            // Mirrors rotation and position about loc, here when facing right.
                            rot = -rot;
                            pos.X -= (p.location.X * scale) * 2;
                        }

                        if (continuous)
                        {
                            Frame nf = cDef.GetFrame(next);
                            if (Frame.CanLerp(f, nf, i))
                            {
                                float r2 = nf.part[i].rotation;
                                // The next frame's values are built in world space like pos and
                                // mirrored the same way, so the blend runs between two finished
                                // placements.
                                Vector2 pos2 = new Vector2(nf.part[i].location.X * scale, nf.part[i].location.Y * scale) + loc;
                                Vector2 sca2 = nf.part[i].scaling * scale;

                                if (face == Character.FACE_RIGHT)
                                { //face flipping controls
                                    r2 = -r2;
                                    pos2.X -= (nf.part[i].location.X * scale) * 2;
                                }


                                pos = Frame.LerpLoc(pos, pos2, prog);
                                rot = Frame.LerpRotation(rot, r2, prog);
                                sca = Frame.LerpScale(sca, sca2, prog);

                            }
                        }

                        int type = p.idx - 1000;

                        // Launch direction comes from facing and rotation, with its length scaled
                        // by the part's horizontal scale.
                        Vector2 traj = ParticleManager.GetTrajFromFaceRot(face, rot) * sca.X;

                        switch (type) {
                            case Triggers.TRIGGER_STEP:
                                ProjectFight.audio.Sound.PlaySnd("footstep");
                                break;
                            case Triggers.TRIGGER_SLAM_MAIN:
                                {
                                    // Slam, bit, bump and kick triggers all spawn the same
                                    // additive HIT particle and pass the trigger type in the slot
                                    // where the bust passes a texture index.
                                    ParticleManager.AddAdditiveParticle(ParticleCatalog.HIT, pos, traj, 1f, rot,
                                  type, c.ID);
                                } break;
                            case Triggers.TRIGGER_SLAM_BIT:
                                {
                                    ParticleManager.AddAdditiveParticle(ParticleCatalog.HIT, pos, traj, 1f, rot,
                                    type, c.ID);
                                } break;
                            case Triggers.TRIGGER_DROP_BUST: {
                                // The bust particle receives the character's weapon texture index
                                // in the slot where hit particles receive the trigger type.
                                ParticleManager.AddNormalParticle(ParticleCatalog.BUST, pos, traj, 1f, rot,
                                c.draw.weapTexIdx, c.ID);
                                    } break;
                            case Triggers.TRIGGER_BUMP:
                                {
                                    ParticleManager.AddAdditiveParticle(ParticleCatalog.HIT, pos, traj, 1f, rot,
                                    type, c.ID);
                                } break;
                            case Triggers.TRIGGER_KICK:
                                {
                                    ParticleManager.AddAdditiveParticle(ParticleCatalog.HIT, pos, traj, 1f, rot,
                                    type, c.ID);
                                } break;
                            case Triggers.TRIGGER_DRIPS:
                                {
                                    // Drips spawn in place with zero velocity and a random value
                                    // between 0.25 and 0.7 in the slot where hit particles get 1.
                                    ParticleManager.AddSubtractiveParticle(ParticleCatalog.BLOOD_DRIPS, pos, new Vector2(), ProjectTower.Rand.GetRandomFloat(0.25f, 0.7f), 0, -1, c.ID);
                                } break;
                            case Triggers.TRIGGER_SPRAY:
                                {
                                    // Each firing plays the spray sound, then spawns a jet that is
                                    // subtractive or back-refract on a 50/50 toss. The speed
                                    // factor cos(trigDelta*4 + i)*0.25 + 0.75 swings between 0.5
                                    // and 1, with the part index i offsetting the phase so
                                    // different parts differ. Multiplying by (32, -32) scales the
                                    // launch direction by 32 and flips its vertical sign.
                                    ProjectFight.audio.Sound.PlaySpre(ProjectFight.audio.Sound.SPRE_SPRAY);

                                    //debris
                                    if (ProjectTower.Rand.CoinToss(0.5f)) {
                                        ParticleManager.AddSubtractiveParticle(ParticleCatalog.BLOOD_JET, pos, traj * (float)(((Math.Cos(c.trigs.trigDelta * 4 + i)) * 0.25f + 0.75f)) * (new Vector2(1, -1) * 32), ProjectTower.Rand.GetRandomFloat(0.25f, 0.7f), 0, -1, c.ID);
                                    }
                                    else {
                                        ParticleManager.AddBackRefractParticle(ParticleCatalog.BLOOD_JET_REFRACT, pos, traj * (float)(((Math.Cos(c.trigs.trigDelta * 4 + i)) * 0.25f + 0.75f)) * (new Vector2(1, -1) * 32), ProjectTower.Rand.GetRandomFloat(0.25f, 0.7f), 0, -1, c.ID);
                                    }

                                    // One firing in ten also adds a blood cloud along the same
                                    // direction.
                                    if (ProjectTower.Rand.CoinToss(0.1f)) {
                                        ParticleManager.AddNormalParticle(ParticleCatalog.BLOOD_CLOUD, pos, traj * (float)(((Math.Cos(c.trigs.trigDelta * 4 + i)) * 0.25f + 0.75f)) * (new Vector2(1, -1) * 32), ProjectTower.Rand.GetRandomFloat(0.25f, 1.5f), 0, -1, c.ID);
                                    }


                                } break;
                            case Triggers.TRIGGER_HEAD_SPLOSION:
                                {

                                    // Spawns 64 skull pieces in random directions at speeds from
                                    // 500 to 1500, each starting 2 percent of its velocity away
                                    // from the center, that is 10 to 30 units. Every fourth piece,
                                    // 16 in all, also adds a blood spray at half speed, with -1
                                    // passed where other particles get c.ID.
                                    for (int a = 0; a < 64; a++) {
                                        float dir = ProjectTower.Rand.GetRandomFloat(0, MathHelper.TwoPi);
                                        float len = ProjectTower.Rand.GetRandomFloat(500, 1500);
                                        Vector2 traj2 = new Vector2((float)Math.Cos(dir), (float)Math.Sin(dir)) * len;

                                        ParticleManager.AddNormalParticle(ParticleCatalog.SKULL_BIT, pos + traj2 * 0.02f, traj2, ProjectTower.Rand.GetRandomFloat(0.25f, 0.5f), dir, -1, c.ID);

                                        if (a % 4 == 0) {
                                            ParticleManager.AddBackRefractParticle(ParticleCatalog.BLOOD_SPRAY, pos + traj2 * 0.02f, traj2 * 0.5f, ProjectTower.Rand.GetRandomFloat(1f, 2f), dir, -1, -1);
                                        }
                                    }
                                } break;
                        }
                    }
                }
            }
        }
        #endregion

    }
}
