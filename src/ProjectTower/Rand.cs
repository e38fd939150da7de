/*
 * Static helpers over one shared Random; the float helpers give values from min up to just under
 * max.
 */
using System;
using Microsoft.Xna.Framework;

namespace ProjectTower {
    public class Rand {
        static Random random = new Random();

        /// <summary>
        /// True with probability chance: 0 or less is never true, 1 or more always.
        /// </summary>
        public static bool CoinToss(float chance) {
            return random.NextDouble() < chance;
        }

        public static float GetRandomFloat(float min, float max) {
            // Example: min -10 and max 10 give -10 plus up to just under 20.
            return min + (float)random.NextDouble() * (max - min);
        }

        /// <summary>
        /// max is exclusive.
        /// </summary>
        public static int GetRandomInt(int min, int max) {
            return random.Next(min, max);
        }

        public static Vector2 GetRandomVec2(float minX, float maxX, float minY, float maxY) {
            return new Vector2(GetRandomFloat(minX, maxX), GetRandomFloat(minY, maxY));
        }
    }
}
