/*
 * A bone bit with a random sheet cell, spin and fade time that falls under gravity until it
 * reaches y 0, loses speed on each bounce, and stops once a bounce is too weak.
 */
using Microsoft.Xna.Framework;
using ProjectTower;
using ProjectFight.TextureSheet;

namespace ProjectFight.particles.particles.gore
{
	/// <summary>
	/// A bone bit that flies, falls and bounces on the floor like the Bust.
	/// </summary>
	internal class SkullBit:BaseParticle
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
			// Picks sheet cells 55 to 58, since the upper bound is exclusive.
			p.flags		= Rand.GetRandomInt(55,59);
			p.owner		= owner;
			// frame is also passed as the alpha in Draw.
			p.frame		= Rand.GetRandomFloat(2,4);
			p.rDir		= Rand.GetRandomFloat(-10,10);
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
				// y grows downward, and 0 is the floor.
				if(p.loc.Y > 0)
				{
					p.loc.Y		= 0;
					// A landing at 1200 down bounces up at 480 and keeps going; one at 200 down
					// gives -80, which is above -100, so the bit settles.
					p.traj.Y	*= -.4f;
					p.traj.X	*= .6f;
					if(p.traj.Y > -100f)
					{
						p.grounded = true;
						p.traj = new Vector2(0,0);
					}
				}
			}
			base.Update(p);
		}
		
		public override void Draw(Particle p, float brite)
		{
			// Drawn at twice its size, scaled with the fighters' plane.
			Textures.tex[ParticleManager.spritesTexIdx].Draw(
				ScrollManager.GetScreenLoc(p.loc, 0),
				p.flags,
				new Vector2(1,1) * ScrollManager.cannedDepth[0] * p.size * 2,
				p.rotation,
				1,
				.95f,
				.85f,
				p.frame
			);
			base.Draw(p, brite);
		}
	}
}
