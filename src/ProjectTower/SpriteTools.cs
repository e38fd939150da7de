using Microsoft.Xna.Framework.Graphics;

namespace ProjectTower {
    /// <summary>
    /// The one sprite batch everything draws with, begun in the blend mode each layer needs.
    /// </summary>
    public class SpriteTools {
        public static SpriteBatch sprite;

        /// <summary>
        /// Takes the drawn colour away from what is behind it.
        /// </summary>
        static readonly BlendState subtractive = new BlendState {
            ColorSourceBlend = Blend.SourceAlpha,
            ColorDestinationBlend = Blend.One,
            ColorBlendFunction = BlendFunction.ReverseSubtract,
            AlphaSourceBlend = Blend.Zero,
            AlphaDestinationBlend = Blend.One
        };

        public static void BeginAlpha() {
            sprite.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
        }

        public static void BeginAdditive() {
            sprite.Begin(SpriteSortMode.Deferred, BlendState.Additive);
        }

        public static void BeginSubtractive() {
            sprite.Begin(SpriteSortMode.Deferred, subtractive);
        }

        public static void BeginPMAlpha(Effect effect) {
            sprite.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, effect);
        }

        public static void End() {
            sprite.End();
        }
    }
}
