/*
 * Holds one texture sheet and its cells, parsed from a text file, and draws a cell through the
 * shared sprite batch. The getters and Draw index cell directly, so an index outside the file's
 * cell count throws.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SheetEdit.TextureSheet {
    public class XTexture {
        public Texture2D texture;
        public XSprite[] cell;

        /// <summary>
        /// Each line of the cells file is one cell: x y w h originX originY flags.
        /// </summary>
        public XTexture(Texture2D texture, string cellsFile) {
            this.texture = texture;
            // A blank line, or one with fewer than seven space-separated integers, throws while
            // loading.
            string[] lines = File.ReadAllLines(cellsFile);
            cell = new XSprite[lines.Length];
            for (int i = 0; i < lines.Length; i++) {
                string[] v = lines[i].Split(' ');
                cell[i] = new XSprite();
                cell[i].srcRect = new Rectangle(int.Parse(v[0]), int.Parse(v[1]), int.Parse(v[2]), int.Parse(v[3]));
                cell[i].origin = new Vector2(int.Parse(v[4]), int.Parse(v[5]));
                cell[i].flags = int.Parse(v[6]);
            }
        }

        public Texture2D GetTexture() {
            return texture;
        }

        public Rectangle GetSpriteRect(int i) {
            return cell[i].srcRect;
        }

        public Vector2 GetSpriteOrigin(int i) {
            return cell[i].origin;
        }

        /// <summary>
        /// Draws cell idx with its origin at loc.
        /// </summary>
        public void Draw(Vector2 loc, int idx, Vector2 scale, float rotation, float r, float g, float b, float a) {
            XSprite c = cell[idx];
            // Origin is stored in sheet coordinates, so subtracting the rectangle's corner makes
            // it relative to the cell, as SpriteBatch expects; a cell at (64,0) with origin
            // (80,16) is placed and turned about its point (16,16).
            ProjectTower.SpriteTools.sprite.Draw(texture, loc, c.srcRect, new Color(r, g, b, a), rotation, c.origin - new Vector2(c.srcRect.X, c.srcRect.Y), scale, SpriteEffects.None, 1f);
        }
    }
}
