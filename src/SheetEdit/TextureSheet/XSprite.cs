using Microsoft.Xna.Framework;

namespace SheetEdit.TextureSheet {
    /// <summary>
    /// One cell of a sheet; origin is in sheet coordinates.
    /// </summary>
    public class XSprite {
        public Rectangle srcRect;
        public Vector2 origin;
        public int flags;
    }
}
