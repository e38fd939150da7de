/*
 * Debris particle that falls under strong gravity and bounces on the ground line at y = 0,
 * reversing and halving its vertical speed. It settles once a bounce is too weak, then eases its
 * rotation toward a fixed angle. It draws a whole texture chosen by flags, which fades as its
 * 10-unit lifetime runs out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ProjectTower;
using ProjectFight;
using ProjectFight.audio;
using ProjectFight.TextureSheet;
using ProjectFight.background;
using ProjectFight.particles;

namespace ProjectFight.particles.particles.debris
{
	public class Bust:BaseParticle
	{
		public override void Init(
			Particle p,
			Vector2 loc,
			Vector2 traj,
			float size,
			float rotation,
			int flags,
			int owner
		)
		{
			p.loc		= loc;
			p.traj		= traj;
			p.size		= size;
			p.rotation	= rotation;
			p.flags		= flags;
			p.owner		= owner;
			// Long lifetime. The draw alpha is p.frame, so the particle stays opaque until frame
			// drops below 1 and fades over the last unit.
			p.frame		= 10;
			p.rDir		= 0;
			p.grounded	= false;
			
			base.Init(
				p,
				loc,
				traj,
				size,
				rotation,
				flags,
				owner
			);
		}
		
		public override void Update(Particle p)
		{
			if(!p.grounded)
			{
				p.traj.Y += 2000*Game1.frameTime;
				p.rotation += p.rDir * Game1.frameTime;
				
				// Positive y is below the ground line. A landing at speed 900 becomes -450 and the
				// particle bounces. A later landing at 180 becomes -90, which is above -200, so
				// the particle stops.
				if(p.loc.Y > 0)
				{
					p.loc.Y		= 0;
					p.rDir		= Rand.GetRandomFloat(-4f,-5f);
					p.traj.Y	*= -.5f;
					if( p.traj.Y > -200f)
					{
						p.grounded = true;
						p.traj = new Vector2(0,0);
					}
				}
			}else{
				float targRotation = -2.0f;
				// Closes 20 × frameTime of the remaining gap each frame, which eases the rotation
				// exponentially toward -2.
				p.rotation += (targRotation - p.rotation) *Game1.frameTime * 20;
			}
			
			base.Update(p);
		}
		
		public override void Draw(Particle p, float brite)
		{
			// flags picks the texture in Textures.tex, and cell 0 of that texture is drawn.
			Textures.tex[p.flags].Draw(
				ScrollManager.GetScreenLoc(p.loc, 0),
				0,
				new Vector2(1,1) * ScrollManager.cannedDepth[0] * .5f,
				p.rotation,
				1,
				1,
				1,
				p.frame
			);
			base.Draw(p, brite);
		}
	}
}
