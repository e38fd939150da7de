using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ProjectFight.menu.levels
{
	/// <summary>
	/// One screen of the menus. Levels draw inside the sprite batch MenuMgr has begun, faded by
	/// MenuMgr.alpha.
	/// </summary>
	public class MenuLevel
	{
		public static SpriteFont font;
		
		public virtual void Init()
		{
		}
		
		public virtual void Update()
		{
		}
		
		public virtual void Draw()
		{
		}
		
		/// <summary>
		/// Input is ignored while a transition runs.
		/// </summary>
		protected static bool CanInput()
		{
			return MenuMgr.transState == MenuMgr.TRANS_NONE;
		}
		
		protected static void DrawText(string text, Vector2 loc, Color color)
		{
			Vector2 size = font.MeasureString(text);
			ProjectTower.SpriteTools.sprite.DrawString(font, text, loc - size / 2f, color * MenuMgr.alpha);
		}
	}
}
