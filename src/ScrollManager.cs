using Microsoft.Xna.Framework;

namespace ProjectFight {
    /// <summary>
    /// The fight camera: scroll is the world point at the centre of the screen, and zoom sets the
    /// drawing scale of each layer (nearer 0 is closer).
    /// </summary>
    public class ScrollManager {
        public static Vector2 screenSize;
        public static Vector2 scroll;
        public static float zoom = -8f;
        public static float[] cannedDepth = new float[1];

        public static void Update() {
            // Zoom -8 draws the fighters' plane at 0.75 pixels a unit on a 720-line screen.
            cannedDepth[0] = 6f / -zoom * screenSize.Y / 720f;
        }

        public static Vector2 GetScreenLoc(Vector2 loc, int layer) {
            return (loc - scroll) * cannedDepth[layer] + screenSize / 2f;
        }

        public static Vector2 GetScreenLoc(Vector3 loc, int layer) {
            return GetScreenLoc(new Vector2(loc.X, loc.Y), layer);
        }
    }
}
