/*
 * Builds one body part from tokens and gives every missing trailing field a default: idx and
 * parent -1, scale 1, and 0 for the rest. It then copies the frame values into the draw values so
 * the part can be drawn before any blending.
 */
using System.Globalization;
using Microsoft.Xna.Framework;

namespace xCharEdit.Character {
    /// <summary>
    /// Line form: idx x y rotation [scaleX scaleY flip parent offsetX offsetY offsetRotation].
    /// </summary>
    public class Part {
        public int idx;
        public Vector2 location;
        public float rotation;
        public Vector2 scaling;
        public int flip;
        public int parent;
        public Vector2 parentLocOffset;
        public float parentRotationOffset;

        public Vector2 drawLoc;
        public float drawRotation;
        public Vector2 drawScale;
        public Vector2 drawParentLocOffset;
        public float drawParentRotationOffset;

        public Part(string[] t) {
            idx = (int)F(t, 0, -1);
            location = new Vector2(F(t, 1, 0), F(t, 2, 0));
            rotation = F(t, 3, 0);
            scaling = new Vector2(F(t, 4, 1), F(t, 5, 1));
            flip = (int)F(t, 6, 0);
            parent = (int)F(t, 7, -1);
            parentLocOffset = new Vector2(F(t, 8, 0), F(t, 9, 0));
            parentRotationOffset = F(t, 10, 0);
            drawLoc = location;
            drawRotation = rotation;
            drawScale = scaling;
            drawParentLocOffset = parentLocOffset;
            drawParentRotationOffset = parentRotationOffset;
        }

        /// <summary>
        /// Numbers parse with the invariant culture, and the default applies only past the last
        /// token, so a present non-numeric token throws. Integer fields are truncated, so "2.7"
        /// gives 2.
        /// </summary>
        static float F(string[] t, int i, float d) {
            return i < t.Length ? float.Parse(t[i], CultureInfo.InvariantCulture) : d;
        }
    }
}
