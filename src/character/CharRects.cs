/*
 * Builds square hit-test boxes for a character from the parts of its current animation frame, then
 * draws them or tests points against them. The parameterless Update looks up the CharDef and
 * resolves the current frame and, when the key frame interpolates, the next frame. It then calls
 * the five-argument Update, which refills rect from index 0 and sets total. Draw and CheckHitPoint
 * read only the first total entries, so they reflect whatever the last Update produced.
 */
using System;
using System.Linq;
using ProjectFight.particles;
using Microsoft.Xna.Framework;
using ProjectFight.TextureSheet;
using xCharEdit.Character;
using Microsoft.Xna.Framework.Graphics;
using SheetEdit.TextureSheet;
using static ProjectTower.SpriteTools;

namespace ProjectFight.character {
    /// <summary>
    /// this handles the character hit tests
    /// </summary>
    public class CharRects {

        /// <summary>
        /// Box storage with a fixed length of 32. Only the first total entries are current; entries
        /// past total keep boxes from earlier frames. Update writes one box per qualifying part, so
        /// a frame must yield at most 32.
        /// </summary>
        public Rectangle[] rect;

        Character c;
        /// <summary>
        /// Number of valid boxes in rect, reset to 0 at the start of each rebuild.
        /// </summary>
        int total;

        public CharRects(Character c) {
            this.rect = new Rectangle[32];
            this.c = c;
        }

        /// <summary>
        /// Draws each current box as the 1x1 region of Game1.nullTex, tinted solid red and
        /// stretched to the box size. The box's top-left corner is converted to screen space with
        /// ScrollManager, and its size is scaled by cannedDepth[0] to match.
        /// </summary>
        public void Draw() {
            for (int a = 0; a < total; a++) {
                sprite.Draw(Game1.nullTex, ScrollManager.GetScreenLoc(new Vector2(rect[a].X, rect[a].Y), 0),
                 new Rectangle(0, 0, 1, 1), new Color(1f, 0f, 0f, 1f), 0, new Vector2(),
                 new Vector2(rect[a].Width,rect[a].Height) * ScrollManager.cannedDepth[0],
                   SpriteEffects.None, 1f);
            }
        }

        /// <summary>
        /// Rebuilds the boxes for frame frameIdx. A part is skipped when its idx falls outside
        /// 0..255 or its texture cell has flags 2 or 4; the continue inside the switch moves on to
        /// the next part. Every other flag value, including 3, produces a box. When nextIdx is
        /// above -1 and Frame.CanLerp accepts the pair, position, rotation and scale are blended
        /// toward the next frame by the animation's progress through its current key.
        /// </summary>
        public void Update(CharDef cDef,int face,float scale,int frameIdx,int nextIdx)
        {
            total = 0; //reset the rect count

            // The texture comes from the character's draw state and is used for every part's cell
            // lookup in this frame.
            XTexture t = Textures.tex[c.draw.texIdx];
            Frame f = cDef.GetFrame(frameIdx);
            Vector2 loc=c.loc;

            for (int i = 0; i < f.parts; i++)
            {
                if (f.part[i].idx > -1 && f.part[i].idx < 256)
                {
                    XSprite spr = t.cell[f.part[i].idx];

                    //we do not do the rect when we see any of the these flags
                    switch (t.cell[f.part[i].idx].flags) {
                        case 2:
                            continue;
                        case 3:
                            {
                                //we hittest on this
                                break;
                            }
                        case 4:
                            continue;
                    }

                    float rot = f.part[i].rotation;
                    // Part locations are in unscaled frame units, so they are scaled first and
                    // then offset by the character's world location.
                    Vector2 pos = new Vector2(f.part[i].location.X * scale, f.part[i].location.Y * scale) + loc;
                    Vector2 sca = f.part[i].scaling * scale;

                    //reverse the rotation and x 
                    if (face == Character.FACE_LEFT)
                    {
                        rot = -rot;
                        // Mirrors the part about loc: adding the scaled X and then subtracting
                        // twice that leaves loc.X minus the scaled X. With location.X 10, scale 2
                        // and loc.X 100, this gives 120 - 40 = 80.
                        pos.X -= (f.part[i].location.X * scale) * 2;
                    }

                    bool flip = false;

                    // A part is drawn mirrored when facing and the part's own flip disagree:
                    // facing left with flip 0, or facing right with flip 1.
                    if (face == Character.FACE_LEFT && f.part[i].flip == 0)
                    {
                        flip = true;
                    }
                    if (face == Character.FACE_RIGHT && f.part[i].flip == 1)
                    {
                        flip = true;
                    }

                    if (nextIdx > -1)
                    {
                        Frame nf = cDef.GetFrame(nextIdx);
                        if (Frame.CanLerp(f, nf, i))
                        {
                            Animation anim = cDef.GetAnimation(c.anim.anim);
                            KeyFrame kf = anim.GetKeyFrame(c.anim.key); //get the key
                            Vector2 l1 = f.part[i].location;
                            Vector2 l2 = nf.part[i].location;
                            float r1 = f.part[i].rotation;
                            float r2 = nf.part[i].rotation;

                            // Fraction of the current key's duration already played, used as the
                            // blend weight; 0 keeps frame f and 1 reaches frame nf.
                            float progress = c.anim.frame / kf.duration; //this delta is the progress, this is where we inter-change areas

                            if (face == Character.FACE_LEFT)
                            { //face flipping controls
                                r1 = -r1;
                                r2 = -r2;
                                // Mirroring here works on unscaled locations, because the blended
                                // location is scaled and offset by loc afterwards; subtracting
                                // twice the X just negates it.
                                l1.X -= f.part[i].location.X * 2;
                                l2.X -= nf.part[i].location.X * 2;
                            }


                            pos = Frame.LerpLoc(l1, l2, progress) * scale + loc;
                            rot = Frame.LerpRotation(r1, r2, progress);
                            sca = Frame.LerpScale(f.part[i].scaling, nf.part[i].scaling, progress) * scale;

                        }
                    }


                    //now generate the rect, from xz,yz,3x3 upper left tri-matrix[rotation and scaling]
                    Vector2 size = new Vector2(spr.srcRect.Width,spr.srcRect.Height) / 2;
                    // Origin is stored in texture-sheet coordinates. Subtracting the source
                    // rectangle's corner makes it relative to the cell, so delta runs from the
                    // origin to the cell's center.
                    Vector2 origin = spr.origin;
                    origin.X -= spr.srcRect.X;
                    origin.Y -= spr.srcRect.Y;
                    Vector2 delta = size - origin;

                    //generating the point that the rect will rotate around
                    delta *= sca;
                    // Delta is scaled by the part scale and then halved. For a 40x24 cell with its
                    // origin at the cell's top-left, delta is (20,12), and at scale (1,1) it
                    // becomes (10,6).
                    delta *= 0.5f;

                    
                    if (flip) {
                        // On a mirrored part, the center lies on the other horizontal side of the
                        // origin.
                        delta.X = -delta.X;
                    }

                    //now rotating the point around 0.
                    Vector2 zero = pos + new Vector2((float)Math.Cos(rot), (float)Math.Sin(rot)) * delta.X 
                        + new Vector2((float)Math.Cos(rot + (float)Math.PI * 0.5f), (float)Math.Sin(rot + (float)Math.PI * 0.5f)) * delta.Y;

                    //usion size normal particle , we simpl do the rect
                    int rectSize =(int)(((spr.srcRect.Width+spr.srcRect.Height)/2f)*((sca.X+sca.Y)/2f))/2;

                    // The box is a square of side rectSize centered on zero. rectSize averages the
                    // cell's width and height, multiplies by the average scale, truncates and
                    // halves. A 40x24 cell at scale (1,1) gives 32, then 16, so the box spans from
                    // zero minus 8 to zero plus 8.
                    rect[total] = new Rectangle((int)zero.X-rectSize/2, (int)zero.Y-rectSize/2, rectSize, rectSize);
                    // total advances only after the write, so it always equals the number of boxes
                    // filled in this call.
                    total++;
                }
            }
        }

        /// <summary>
        /// Returns true as soon as loc lies strictly inside any current box, with the vertical
        /// range stretched: yAdd/2 (truncated) is added above, and 16 plus yAdd/2 below. With yAdd
        /// 10, a box from Y 100 to 116 accepts Y values between 95 and 137, both ends exclusive.
        /// </summary>
        public bool CheckHitPoint(Vector2 loc,int yAdd) {
            for (int a = 0; a < total; a++) {
                if (loc.X > rect[a].X && loc.Y > rect[a].Y - (int)(yAdd/2f) && loc.X < rect[a].Right && loc.Y < rect[a].Bottom + 16+ (int)(yAdd / 2f)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Works out which frames to pass on. The current key's frameRef is the frame to build,
        /// raised to 0 if negative. If the key is marked lerp, the following key supplies the
        /// interpolation target; a duration of 0 or less on that key disables blending by passing
        /// -1. A negative frameRef on the following key also disables blending, because the
        /// five-argument Update only interpolates when nextIdx is above -1.
        /// </summary>
        internal void Update() {
            CharDef cDef = ProjectFight.character.def.CharDefMgr.charDefList[c.defIdx];
            int nextFrame = 0;
            int nextFrameIdx = -1;
            if (cDef.GetAnimation(c.anim.anim).GetKeyFrame(c.anim.key).lerp) {
                nextFrame = cDef.GetAnimation(c.anim.anim).GetKeyFrame(c.anim.key).frameRef;
                if (nextFrame < 0) {
                    nextFrame = 0;
                }
                nextFrameIdx = c.anim.key + 1; //get the idx
                if (cDef.GetAnimation(c.anim.anim).GetKeyFrame(nextFrameIdx).duration <= 0) {
                    nextFrameIdx = -1; //no lerp on last frame
                }
                else {
                    nextFrameIdx = cDef.GetAnimation(c.anim.anim).GetKeyFrame(nextFrameIdx).frameRef;
                }
            }
            else {
                nextFrame = cDef.GetAnimation(c.anim.anim).GetKeyFrame(c.anim.key).frameRef;
                if (nextFrame < 0) {
                    nextFrame = 0;
                }
            }
            // Passes 1 - face; CharTrigs mirrors on FACE_RIGHT while this Update mirrors on
            // FACE_LEFT, so the inversion keeps both consistent.
            Update(cDef, 1 - c.face, c.scale, nextFrame, nextFrameIdx);
        }
    }
}
