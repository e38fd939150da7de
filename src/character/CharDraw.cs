/*
 * Renders a character's frame as a set of textured parts, optionally blending each part toward a
 * second frame. DrawCharacter first fills in the parts' draw values, either through
 * UpdateLerpedSkeleton when a next frame index is given or through the frame's own
 * UpdateDrawChildren. It then walks the parts, mirrors them for facing, picks a texture sheet by
 * part index and draws them with the shared sprite batch. Blend progress comes from the parent's
 * CharAnim frame and key, snapped to whole animation frames. The texture index fields select
 * sheets in the global texture list, with separate damage sheets used while health is negative.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ProjectFight.character
{
    public class CharDraw
    {
        /// <summary>
        /// Indices into the global texture list; a texIdx of -1 leaves every part index below 256
        /// undrawn.
        /// </summary>
        public int texIdx;
        public int dmgTexIdx;
        public int weapTexIdx;
        public int dmgWeapTexIdx;

        private Character c;

        public CharDraw(Character c)
        {
            //record the parent
            this.c = c;
        }
        /// <summary>
        /// Draws with the parent's own character definition, as a non-actor, unselected, non-print
        /// draw.
        /// </summary>
        public void DrawCharacter(Vector2 loc, float scale, int face, int frameIdx, bool preview, float alpha, int next)
        {
            DrawCharacter(loc, scale, face, frameIdx, preview, alpha, ProjectFight.character.def.CharDefMgr.charDefList[c.defIdx], false, false, next);
        }

        public void DrawCharacter(Vector2 loc, float scale, int face, int frameIdx, bool preview, float alpha, xCharEdit.Character.CharDef cDef, bool actor, bool selected, int next)
        {
            DrawCharacter(loc, scale, face, frameIdx, preview, alpha, cDef, actor, selected, next, false);
        }

        /// <summary>
        /// next is a frame index to blend toward, or a negative value for no blending. A null
        /// definition draws nothing.
        /// </summary>
        public void DrawCharacter(Vector2 loc, float scale, int face, int frameIdx, bool preview, float alpha, xCharEdit.Character.CharDef cDef, bool actor, bool selected, int next, bool print)
        {
            Rectangle dSrc = new Rectangle();
            Vector2 spriteOrigin = new Vector2();
            if (cDef == null)
            {
                return;
            }
            xCharEdit.Character.Frame frame = cDef.GetFrame(frameIdx);

            //morph the drawLoc & stuff if we are lerped
            if (next > -1)
            {
                // Sets drawLoc, drawRotation and drawScale on each lerpable part and then resolves
                // children, so the drawing loop below can read those values for parented parts.
                UpdateLerpedSkeleton(frame, cDef, next, face);
                
            }
            //otherwise fill in the draw loc information for the rendering
            else
            {     
                // Without blending, each used part's draw values come from its authored pose;
                // parts with index -1 are empty slots and are skipped throughout.
                for (int i = 0; i < frame.GetPartArray().Length; i++)
                {
                    if (frame.part[i].idx > -1)
                    {
                        frame.UpdateDrawChildren(c, i, -1, 0f);
                    }
                }
            }
            //loop drawing process
            for (int i = 0; i < frame.GetPartArray().Length; i++)
            {
                if (frame.part[i].idx > -1)
                {
                    float r = frame.part[i].rotation;
                    // NaN coordinates are replaced with 0 before the position is computed.
                    if (float.IsNaN(frame.part[i].location.X))
                    {
                        frame.part[i].location.X = 0;
                    }
                    if (float.IsNaN(frame.part[i].location.Y))
                    {
                        frame.part[i].location.Y = 0;
                    }
                    Vector2 l = (frame.part[i].location * scale) + loc;

                    Vector2 s = frame.part[i].scaling * scale;

                    bool flip = false;

                    // A part is flipped when the facing and the part's own flip flag disagree:
                    // face 1 with flip 0, or face 0 with flip 1.
                    if (((face == 1) && (frame.part[i].flip == 0)) || ((face == 0) && (frame.part[i].flip == 1)))
                    {
                        flip = true;
                    }
                    // Facing 0 mirrors the part around loc by negating rotation and reversing the
                    // X offset, e.g. loc.X 100, location.X 10 and scale 2 give 120, then 120 - 40
                    // = 80.
                    if (face == 0)
                    {
                        r = -r;
                        l.X -= (frame.part[i].location.X * scale * 2);
                    }

                    if (next > -1)
                    {
                        xCharEdit.Character.Frame otherFrame = cDef.GetFrame(next);
                        // When blending, parented parts take the values prepared by
                        // UpdateLerpedSkeleton, while root parts are blended here with the same
                        // snapped progress and facing mirror.
                        if (xCharEdit.Character.Frame.CanLerp(frame, otherFrame, i))
                        {
                            if (frame.part[i].parent > -1)
                            {
                                l = (frame.part[i].drawLoc * scale) + loc;
                                r = frame.part[i].drawRotation;
                                s = frame.part[i].drawScale * scale;
                            }
                            else
                            {
                                xCharEdit.Character.Animation anim2 = ProjectFight.character.def.CharDefMgr.charDefList[c.defIdx].GetAnimation(c.anim.anim);
                                xCharEdit.Character.KeyFrame kf2 = anim2.GetKeyFrame(c.anim.key);
                                // Same snapping as in UpdateLerpedSkeleton, so root and child
                                // parts blend in step.
                                float progress = c.anim.frame / kf2.duration;
                                progress = (int)(progress * kf2.duration) / (float)kf2.duration;
                                if (kf2.duration > 8)
                                {
                                    progress = (int)(progress * (kf2.duration / 2f)) / (kf2.duration / 2f);
                                }

                                Vector2 loc1 = frame.part[i].location;
                                Vector2 loc2 = otherFrame.part[i].location;
                                float rot1 = frame.part[i].rotation;
                                float rot2 = otherFrame.part[i].rotation;
                                if (face == 0)
                                {
                                    rot1 = -rot1;
                                    rot2 = -rot2;
                                    loc1.X -= frame.part[i].location.X * 2f;
                                    loc2.X -= otherFrame.part[i].location.X * 2f;
                                }
                                l = (xCharEdit.Character.Frame.LerpLoc(loc1, loc2, progress) * scale) + loc;
                                r = xCharEdit.Character.Frame.LerpRotation(rot1, rot2, progress);
                                s = xCharEdit.Character.Frame.LerpScale(frame.part[i].scaling, otherFrame.part[i].scaling, progress) * scale;
                            }
                        }
                    }

                    //determine what to draw based on the part index
                    Color color = new Color(new Vector4(1, 1, 1, alpha));
                    if (frame.part[i].idx >= 2000 && !print)
                    {
                        // shadow
                    }
                    else if (frame.part[i].idx >= 1000 && alpha >= 1f && ! print)
                    {
        
                    }
                    else
                    {
                        Texture2D tex;
                        SheetEdit.TextureSheet.XTexture textureSheet = null;
                        // Part indices below 256 come from the character sheet, which is swapped
                        // for the damage sheet while the character's hp is negative.
                        if (frame.part[i].idx < 256)
                        {
                            if (texIdx > -1)
                            {
                                if (c.hp < 0)
                                {
                                    // dying setup
                                    textureSheet = ProjectFight.TextureSheet.Textures.tex[dmgTexIdx];
                                }
                                else
                                {
                                    textureSheet = ProjectFight.TextureSheet.Textures.tex[texIdx];
                                }

                                tex = textureSheet.texture;
                                dSrc = textureSheet.GetSpriteRect(frame.part[i].idx);
                                spriteOrigin = textureSheet.GetSpriteOrigin(frame.part[i].idx);
                                // The sheet's origin is in sheet coordinates; subtracting the
                                // rectangle's corner makes it relative to the sprite.
                                spriteOrigin.X -= dSrc.X;
                                spriteOrigin.Y -= dSrc.Y;

                                // An unflipped part is drawn with FlipHorizontally, so its origin
                                // is mirrored within the sprite width to keep the pivot on the
                                // same pixel, e.g. width 40 and origin X 10 become 30.
                                if (!flip)
                                {
                                    spriteOrigin.X = dSrc.Width - spriteOrigin.X;
                                }
                            }
                            else
                            {
                                tex = null;
                            }
                        }
                        else if (frame.part[i].idx < 384)
                        {
                            if (ProjectFight.character.CharMgr.character[1 - c.ID].hp < 0)
                            {
                                // dying setup
                                textureSheet = ProjectFight.TextureSheet.Textures.tex[dmgWeapTexIdx];
                            }
                            else
                            {
                                textureSheet = ProjectFight.TextureSheet.Textures.tex[weapTexIdx];
                            }
                            tex = textureSheet.texture;
                            // Indices 256 to 383 address the weapon sheets, with 256 subtracted to
                            // get the sprite number.
                            dSrc = textureSheet.GetSpriteRect(frame.part[i].idx - 256);
                            spriteOrigin = textureSheet.GetSpriteOrigin(frame.part[i].idx - 256);
                            spriteOrigin.X -= dSrc.X;
                            spriteOrigin.Y -= dSrc.Y;

                            if (!flip)
                            {
                                spriteOrigin.X = dSrc.Width - spriteOrigin.X;
                            }
                        }
                        else
                        {
                            // Any other index gets no texture and is not drawn.
                            tex = null;
                        }
                        
                        // Parts are shaded by slot as i / 12 + 0.2, capped at 1: part 0 is 0.2,
                        // part 6 is 0.7 and parts from 10 on are at full brightness.
                        float colorVal = i / 12f + .2f;
                        if (colorVal > 1f) { colorVal = 1f; }
                        color = new Color(colorVal, colorVal, colorVal, alpha);

                        if (tex != null)
                        { 
                        // Scale is halved only at draw time, after the positions were computed at
                        // full scale.
                        s = s * 0.5f;

                        ProjectTower.SpriteTools.sprite.Draw(
                            tex,
                            l,
                            dSrc,
                            color,
                            r,
                            spriteOrigin, 
                            s,  
                            flip ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 1.0f);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills each lerpable part's drawLoc, drawRotation and drawScale, plus blended parent
        /// offsets for parented parts. It does this by blending the current frame toward frame next
        /// at a progress snapped to whole animation frames, then runs UpdateDrawChildren on every
        /// used part.
        /// </summary>
        private void UpdateLerpedSkeleton(xCharEdit.Character.Frame frame, xCharEdit.Character.CharDef cDef, int next, int face)
        {
            xCharEdit.Character.Animation anim = ProjectFight.character.def.CharDefMgr.charDefList[c.defIdx].GetAnimation(c.anim.anim);
            xCharEdit.Character.KeyFrame kf = anim.GetKeyFrame(c.anim.key);

            float progress = c.anim.frame / kf.duration;
            //snap to the nearest frame
            progress = (int)(progress * kf.duration) / (float)kf.duration;
            //if we have a ton of frames, lets snap to a lower unit to make it feel arcadier
            if (kf.duration > 8)
            {
                // Longer keyframes snap to half as many steps: a duration of 12 with frame 7.5
                // first snaps to 7/12, then (int)(0.583 * 6) / 6 = 0.5.
                progress = (int)(progress * (kf.duration / 2f)) / (kf.duration / 2f);
            }

            for (int i = 0; i < frame.GetPartArray().Length; i++)
            {
                if (frame.part[i].idx > -1)
                {
                    //if we are lerped, calculate the lerped values
                    xCharEdit.Character.Frame otherFrame = cDef.GetFrame(next);

                    if (xCharEdit.Character.Frame.CanLerp(frame, otherFrame, i))
                    {
                        Vector2 loc1 = frame.part[i].location;
                        Vector2 loc2 = otherFrame.part[i].location;
                        
                        // Both rotations are brought into the range 0 to 2π by repeated whole
                        // turns, one loop pass per turn, and the normalized values are written
                        // back into the parts.
                        while (frame.part[i].rotation > MathHelper.TwoPi)
                        {
                            frame.part[i].rotation -= MathHelper.TwoPi;
                        }
                        while (frame.part[i].rotation < 0)
                        {
                            frame.part[i].rotation += MathHelper.TwoPi;
                        }
                        while (otherFrame.part[i].rotation > MathHelper.TwoPi)
                        {
                            otherFrame.part[i].rotation -= MathHelper.TwoPi;
                        }
                        while (otherFrame.part[i].rotation < 0)
                        {
                            otherFrame.part[i].rotation += MathHelper.TwoPi;
                        }

                        float rot1 = frame.part[i].rotation;
                        float rot2 = otherFrame.part[i].rotation;
                        // For facing 0 the mirror is applied to both endpoints before blending.
                        if (face == 0)
                        {
                            rot1 = -rot1;
                            rot2 = -rot2;
                            loc1.X -= frame.part[i].location.X * 2f;
                            loc2.X -= otherFrame.part[i].location.X * 2f;
                        }
                        frame.part[i].drawLoc = xCharEdit.Character.Frame.LerpLoc(loc1, loc2, progress);
                        frame.part[i].drawRotation = xCharEdit.Character.Frame.LerpRotation(rot1, rot2, progress);
                        frame.part[i].drawScale = xCharEdit.Character.Frame.LerpScale(frame.part[i].scaling, otherFrame.part[i].scaling, progress);

                        //morph weapon offsets as well
                        if (frame.part[i].parent > -1)
                        {
                            Vector2 loc12 = frame.part[i].parentLocOffset;
                            Vector2 loc22 = otherFrame.part[i].parentLocOffset;
                            float rot12 = frame.part[i].parentRotationOffset;
                            float rot22 = otherFrame.part[i].parentRotationOffset;

                            if (face == 0)
                            {
                                rot12 = -rot12;
                                rot22 = -rot22;
                                loc12.X -= frame.part[i].parentLocOffset.X * 2f;
                                loc22.X -= otherFrame.part[i].parentLocOffset.X * 2f;
                            }
                            
                            frame.part[i].drawParentLocOffset = loc12 + ((loc22 - loc12) * progress);
                            // The offset rotation blends the shorter way round: 0.1 to 6.2 gives a
                            // diff of 6.1, which wraps to about -0.18, so halfway is about 0.01
                            // rather than 3.15.
                            float diff = (rot22 - rot12);
                            for (; diff > 3.14f; diff -= 6.28f) { }
                            for (; diff < -3.14f; diff += 6.28f) { }
                            frame.part[i].drawParentRotationOffset = rot12 + (diff * progress);
                        }
                    }
                }
            }

            // Runs after the blending loop so it sees every part's blended values.
            for (int i = 0; i < frame.GetPartArray().Length; i++)
            {
                if (frame.part[i].idx > -1)
                {
                    frame.UpdateDrawChildren(c, i, -1, 0f);
                }
            }
        }
    }
}
