using System;
using Microsoft.Xna.Framework;

namespace ProjectTower {
    public class Trig {
        /// <summary>
        /// The angle of the line from b to a.
        /// </summary>
        public static float GetAngle(Vector2 a, Vector2 b) {
            return (float)Math.Atan2(a.Y - b.Y, a.X - b.X);
        }

        public static float GetDist(Vector2 a, Vector2 b) {
            return Vector2.Distance(a, b);
        }
    }
}
