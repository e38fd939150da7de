/*
 * Draws a backdrop stretched to fill the screen and a foreground placed in world space, each taken
 * from a one-element texture array indexed by curBackground. LoadContent must run before either
 * draw call. Init sets the index to 0, the only valid entry. Both methods draw through
 * SpriteTools.sprite.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ProjectTower;

namespace ProjectFight.background {
    public class BackgroundMgr {
        static Texture2D[] backgroundTex;
        static Texture2D[] foreTex;

        static int curBackground;

        public static void LoadContent(ContentManager Content) {
            backgroundTex = new Texture2D[1];
            backgroundTex[0] = Content.Load<Texture2D>("gfx/bg");
            foreTex = new Texture2D[1];
            foreTex[0] = Content.Load<Texture2D>("gfx/fore");
        }

        public static void Init() {
            curBackground = 0;
        }

        public static void DrawBack(float r, float g, float b) {
            // The whole texture is stretched to the screen size and tinted by r, g and b at full
            // alpha.
            SpriteTools.sprite.Draw(backgroundTex[curBackground], new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y), new Rectangle(0, 0, backgroundTex[curBackground].Width, backgroundTex[curBackground].Height), new Color(r, g, b, 1f), 0f, Vector2.Zero, SpriteEffects.None, 1f);
        }

        public static void DrawFore() {
            Vector2 backLoc = ScrollManager.GetScreenLoc(Vector2.Zero, 0);

            float depth = ScrollManager.cannedDepth[0] * 0.65f;
            // The origin, at half the width and 1400 pixels down, pins that point of the texture
            // to the screen location of the world origin. The scale is depth.
            SpriteTools.sprite.Draw(foreTex[curBackground], backLoc, new Rectangle(0, 0, foreTex[curBackground].Width, foreTex[curBackground].Height), Color.White, 0f, new Vector2(foreTex[curBackground].Width / 2f, 1400f), depth, SpriteEffects.None, 1f);
            // This is the screen y of the texture's bottom edge. For example, a 1600-pixel-tall
            // texture at a depth of 0.65 ends 0.65 × 200 = 130 pixels below backLoc.Y.
            float bottom = backLoc.Y + depth * (foreTex[curBackground].Height - 1400f);
            // If that edge ends above the screen bottom, the gap below it is filled with an opaque
            // black rectangle.
            if (bottom < ScrollManager.screenSize.Y) {
                SpriteTools.sprite.Draw(Game1.nullTex, new Rectangle(0, (int)bottom, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y-(int)bottom), new Color(0f, 0f, 0f, 1f));
            }
        }
    }
}
