/*
 * Keeps one shake strength, which SetQuake only ever raises and Update lowers by frame time until
 * it reaches zero.
 */
using Microsoft.Xna.Framework;
using ProjectTower;

namespace ProjectFight.director {
    public class QuakeManager {
        public static float quake;

        internal static void SetQuake(float quakeVal, Vector2 loc) {
            if (quakeVal > quake) {
                quake = quakeVal;
            }
        }

        public static void Update() {
            if (quake > 0f) {
                quake -= Game1.frameTime;
                if (quake < 0f) quake = 0f;
            }
        }
    }
}
