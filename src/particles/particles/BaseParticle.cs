/*
 * Default particle behaviour that the catalog's types override. Init marks a particle live, Update
 * moves it by its velocity and counts its frame value down as a lifetime, and Draw does nothing.
 * DrawFromTexture renders one cell of the particle sprite sheet at a world location converted to
 * screen space.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ProjectFight.particles.particles
{
	public class BaseParticle
	{
		public virtual void Init(
			Particle p,
			Vector2 loc,
			Vector2 traj,
			float size,
			float rotation,
			int flags,
			int owner
		)
		{
			p.exists = true;
		}
		
		public virtual void Update(Particle p)
		{
			// Velocity is scaled by Game1.frameTime, and frame is a countdown in the same units.
			// For example, frame 0.5 dies after frame times totalling 0.5.
			p.loc += p.traj * Game1.frameTime;
			p.frame -= Game1.frameTime;
			if(p.frame <= 0)
			{
				p.exists = false;
			}
		}
		
		public virtual void Draw(Particle p, float brite)
		{
			
		}
		
		public virtual void DrawFromTexture(
			Vector3 loc, int idx, Vector2 scale, float rotation, float r, float g, float b, float a
		)
		{
			DrawFromTexture(
				loc,
				idx,
				scale,
				rotation,
				r,
				g,
				b,
				a,
				SpriteEffects.None
			);
		}
		public virtual void DrawFromTexture(
			Vector3 loc, int idx, Vector2 scale, float rotation, float r, float g, float b, float a,
			SpriteEffects se
		)
		{
			// The cell origin is stored in sheet coordinates. Subtracting the cell's top-left
			// corner gives an origin relative to the source rectangle, which is what
			// SpriteBatch.Draw expects.
			SheetEdit.TextureSheet.XSprite c = TextureSheet.Textures.tex[ParticleManager.spritesTexIdx].cell[idx];
			// A NaN rotation is replaced with 0 before it reaches the draw call.
			if(float.IsNaN(rotation))
			{
				rotation = 0;
			}
			
			ProjectTower.SpriteTools.sprite.Draw(
				TextureSheet.Textures.tex[ParticleManager.spritesTexIdx].GetTexture(),
				ScrollManager.GetScreenLoc(loc, 0),
				c.srcRect,
				new Color(r,g,b,a),
				rotation,
				c.origin - new Vector2(c.srcRect.X, c.srcRect.Y),
				scale * ScrollManager.cannedDepth[0],
				se,
				1
			);
		}
	}
}
