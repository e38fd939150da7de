/*
 * Holds one pose as an array of parts and places a parent part's direct children in both their
 * frame values and their draw values. Each child's offset is turned through the parent's rotation
 * and added to the parent's location. Grandchildren move only when this runs again for their own
 * parent. Static helpers test whether two frames can blend at a part index and interpolate between
 * them.
 */
using System;
using Microsoft.Xna.Framework;

namespace xCharEdit.Character {
    public class Frame {
        public Part[] part;
        public int parts;

        public Frame(Part[] part) {
            this.part = part;
            parts = part.Length;
        }

        public Part[] GetPartArray() {
            return part;
        }

        /// <summary>
        /// Places the parts attached to part p: their frame values (drawn when not blending) from
        /// p's location and rotation, and their draw values (drawn when blending, already
        /// mirrored by CharDraw) from p's draw values.
        /// </summary>
        public void UpdateDrawChildren(ProjectFight.character.Character c, int p, int x, float y) {
            Part pa = part[p];
            for (int i = 0; i < part.Length; i++) {
                Part ch = part[i];
                if (i == p || ch.parent != p) continue;
                ch.location = pa.location + Turn(ch.parentLocOffset, pa.rotation);
                ch.rotation = pa.rotation + ch.parentRotationOffset;
                ch.drawLoc = pa.drawLoc + Turn(ch.drawParentLocOffset, pa.drawRotation);
                ch.drawRotation = pa.drawRotation + ch.drawParentRotationOffset;
            }
        }

        static Vector2 Turn(Vector2 v, float r) {
            float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
            return new Vector2(v.X * cos - v.Y * sin, v.X * sin + v.Y * cos);
        }

        public static bool CanLerp(Frame a, Frame b, int i) {
            return a != null && b != null && i >= 0 && i < a.part.Length && i < b.part.Length
                && a.part[i].idx > -1 && a.part[i].idx == b.part[i].idx;
        }

        public static Vector2 LerpLoc(Vector2 a, Vector2 b, float t) {
            return a + (b - a) * t;
        }

        public static float LerpRotation(float a, float b, float t) {
            // Wrapping the difference into [-π, π] takes the short way round: a = 3 and b = -3
            // give -6 + 2π ≈ 0.283, so t = 0.5 yields about 3.14 rather than 0.
            return a + MathHelper.WrapAngle(b - a) * t;
        }

        public static Vector2 LerpScale(Vector2 a, Vector2 b, float t) {
            return a + (b - a) * t;
        }
    }
}
