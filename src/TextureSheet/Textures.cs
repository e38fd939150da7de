using System;
using System.IO;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SheetEdit.TextureSheet;

namespace ProjectFight.TextureSheet {
    /// <summary>
    /// Every texture sheet, as listed in Content/gfx/sheets.txt by name and cell layout.
    /// </summary>
    public class Textures {
        public static XTexture[] tex;
        static string[] names;

        public static void LoadContent(ContentManager Content) {
            string[] lines = File.ReadAllLines(Path.Combine(Content.RootDirectory, "gfx/sheets.txt"));
            tex = new XTexture[lines.Length];
            names = new string[lines.Length];
            for (int i = 0; i < lines.Length; i++) {
                string[] split = lines[i].Split(' ');
                names[i] = split[0];
                tex[i] = new XTexture(Content.Load<Texture2D>("gfx/" + split[0]), Path.Combine(Content.RootDirectory, "gfx/" + split[1] + ".cells"));
            }
        }

        /// <summary>
        /// Returns -1 for a name that is not a sheet.
        /// </summary>
        public static int GetTextureIdx(string name) {
            return Array.IndexOf(names, name);
        }
    }
}
