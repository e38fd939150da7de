/*
 * Spinning blood droplet under strong gravity. Its sideways speed is cut by 30% at fixed steps of
 * its lifetime. When its remaining life crosses 0.2, a coin toss decides whether it leaves a map
 * blood mark.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ProjectTower;
using ProjectFight;
using ProjectFight.audio;
using ProjectFight.TextureSheet;
using ProjectFight.background;
using ProjectFight.particles;

namespace ProjectFight.particles.particles.gore
{
	internal class BloodSpray:BaseParticle
	{
		public override void Init(Particle p, Vector2 loc, Vector2 traj, float size, float rotation, int flags, int owner)
		{
			p.loc		= loc;
			p.traj		= traj;
			p.size		= size;
			p.rotation	= rotation;
			p.flags		= Rand.GetRandomInt(49,55);
			p.owner		= owner;
			p.frame		= Rand.GetRandomFloat(.4f,.8f);
			p.rDir		= Rand.GetRandomFloat(-6,6);
			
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
			float prevFrame = p.frame;
			p.traj.Y += Game1.frameTime * 2400;
			p.rotation += p.rDir * Game1.frameTime;
			base.Update(p);
			
			//tweak angle
			if((int)(prevFrame*5) != (int)(p.frame*5))
			{
				p.traj.X *= .7f;
			}
			
			// Fires only on the one frame the countdown crosses 0.2, so each particle adds at most
			// one mark.
			if(prevFrame > .2f && p.frame <= .2f)
			{
				if(Rand.CoinToss(.5f))
				director.MapBlood.AddBlood(p.loc);
			}
		}
		
		public override void Draw(Particle p, float brite)
		{
			// Grows slightly with age, so at frame 0.4 the scale is size + 0.06. Alpha p.frame × 2
			// is above 1 while frame exceeds 0.5, and Color clamps it.
			Textures.tex[ParticleManager.spritesTexIdx].Draw(
				ScrollManager.GetScreenLoc(p.loc, 0),
				p.flags,
				new Vector2(1,1) * ScrollManager.cannedDepth[0] * (p.size+(1-p.frame)*.1f),
				p.rotation,
				1,
				0,
				0,
				p.frame*2
			);
			base.Draw(p, brite);
		}
	}
}
