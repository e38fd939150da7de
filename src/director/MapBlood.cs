/*
 * Keeps a fixed pool of 512 blood decals and composites them over the stage foreground. AddBlood
 * fills the first free slot, Update ages each live drop and thins the pool when more than half of
 * it is in use, and Reset frees every slot. Each frame, Prepare renders the foreground into
 * mapTarg and the drops into bloodTarg, and Draw then blends the two through the mapblood effect.
 * CreateTarg and Init must run before any of these.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ProjectFight.director {
    public class MapBlood {
        private const int TOTAL_BLOOD_DROPS = 512;
        /// <summary>
        /// frame is the drop's remaining life: it starts at 30 and counts down, and a value of 0 or
        /// less marks a free slot.
        /// </summary>
        private struct BloodDrop {
            public const int TYPE_FLOOR = 0;
            public const int TYPE_WALL = 1;

            Vector2 loc;
            int idx;
            public float frame;
            float size;

            internal void Draw() {
                // Size grows in over the first 0.1 of life: at frame 30 ff is 0, at 29.95 it is
                // 0.5, and from 29.9 down it is 1.
                float ff = 1f;
                if (frame > 29.9f) {
                    ff = (30f - frame) * 10f;
                }

                // Depth stays 0.75 until frame falls below it, then follows frame down (for
                // example 0.5 at frame 0.5).
                float depth = frame;
                if (depth > 0.75f) depth = 0.75f;

                ProjectFight.TextureSheet.Textures.tex[ProjectFight.particles.ParticleManager.spritesTexIdx].Draw(ScrollManager.GetScreenLoc(loc, 0), idx, ff * size * new Vector2(1f, 1f) * ScrollManager.cannedDepth[0], 0f, 0.5f, 1f, 1f, depth);
            }

            public BloodDrop(Vector2 loc, int type, float size) {
                this.loc = loc;
                idx = 0;
                // Any type other than the two constants leaves idx at 0.
                switch (type) {
                    case TYPE_FLOOR:
                        idx = ProjectTower.Rand.GetRandomInt(30, 40);
                        break;
                    case TYPE_WALL:
                        idx = ProjectTower.Rand.GetRandomInt(41, 48);
                        break;
                }
                frame = 30f;
                this.size = size;
            }
        }

        public static RenderTarget2D mapTarg;
        public static RenderTarget2D bloodTarg;

        public static Effect mapBloodEffect;
        
        /// <summary>
        /// Default structs have frame 0, so after Init every slot counts as free.
        /// </summary>
        static BloodDrop[] bloodDrop;

        public static void CreateTarg(GraphicsDevice dev) {
            bloodTarg = new RenderTarget2D(dev, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y);
            mapTarg = new RenderTarget2D(dev, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y);
        }

        internal static void Init(Microsoft.Xna.Framework.Content.ContentManager Content) {
            mapBloodEffect = Content.Load<Effect>("fx/mapblood");

            bloodDrop = new BloodDrop[TOTAL_BLOOD_DROPS];
        }

        public static void AddBlood(Vector2 loc) {

            // The sound plays even when no free slot is found and the drop is discarded.
            ProjectFight.audio.Sound.PlaySpre(ProjectFight.audio.Sound.SPRE_SPATTER);
            
            for (int i=0;i<bloodDrop.Length;i++) {
                if (bloodDrop[i].frame <= 0f) {
                    // Hits above y = -50 use the wall sprites and all others the floor sprites;
                    // the scale is random between 0.5 and 2.
                    bloodDrop[i] = new BloodDrop(loc, loc.Y < -50f ? BloodDrop.TYPE_WALL : BloodDrop.TYPE_FLOOR, ProjectTower.Rand.GetRandomFloat(0.5f, 2f));
                    return;
                }
            }

        }

        public static void Prepare(GraphicsDevice dev) {
            dev.SetRenderTarget(mapTarg);
            // mapTarg is cleared to transparent, while bloodTarg is cleared to opaque black so
            // that additive drops build up on a known base.
            dev.Clear(new Color(0f, 0f, 0f, 0f));

            ProjectTower.SpriteTools.BeginAlpha();
            ProjectFight.background.BackgroundMgr.DrawFore();
            ProjectTower.SpriteTools.End();

            dev.SetRenderTarget(bloodTarg);
            dev.Clear(new Color(0f, 0f, 0f, 1f));

            ProjectTower.SpriteTools.BeginAdditive();
            for (int i = 0; i < bloodDrop.Length; i++) {
                if (bloodDrop[i].frame > 0f) {
                    bloodDrop[i].Draw();
                }
            }
            ProjectTower.SpriteTools.End();
        }

        public static void Draw(GraphicsDevice dev) {
            // The effect reads bloodTarg from texture slot 1, which is cleared after the draw.
            dev.Textures[1] = bloodTarg;

            mapBloodEffect.Parameters["a"].SetValue(1f);
            mapBloodEffect.Parameters["bloodSat"].SetValue(1f);
            mapBloodEffect.Parameters["bloodAlpha"].SetValue(0.5f);
            ProjectTower.SpriteTools.BeginPMAlpha(mapBloodEffect);
            ProjectTower.SpriteTools.sprite.Draw(mapTarg, new Vector2(), new Rectangle(0, 0, mapTarg.Width, mapTarg.Height), new Color(1f, 1f, 1f, 1f), 0f, new Vector2(), 1f, SpriteEffects.None, 0f);
            ProjectTower.SpriteTools.End();

            dev.Textures[1] = null;
        }

        internal static void Update() {
            int cnt = 0;
            for (int i = 0; i < bloodDrop.Length; i++) {
                if (bloodDrop[i].frame > 0f) {
                    bloodDrop[i].frame -= Game1.frameTime;
                    cnt++;
                }
            }

            // When more than 256 drops are live, one random slot per frame is cut to frame 1 if it
            // lies between 1 and 29. Drops still growing in (above 29) or already near their end
            // are left alone.
            if (cnt > TOTAL_BLOOD_DROPS/2) {
                int idx = ProjectTower.Rand.GetRandomInt(0, TOTAL_BLOOD_DROPS);
                if (bloodDrop[idx].frame < 29f && bloodDrop[idx].frame>1f) {
                    bloodDrop[idx].frame = 1f;
                }
            }
        }

        internal static void Reset() {
            for (int i = 0; i < bloodDrop.Length; i++) {
                // -1 rather than 0 also satisfies the <= 0 free test used by AddBlood.
                bloodDrop[i].frame = -1f;
            }
        }
    }
}
