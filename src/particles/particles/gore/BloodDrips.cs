/*
 * Blood droplet that falls under gravity while its sideways drift is damped toward zero, and it
 * stretches vertically as it ages. When it passes the ground line it dies and leaves a BloodPool
 * particle at ground level. A CoinToss(.1f) also decides whether it adds a mark through
 * director.MapBlood.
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
	internal class BloodDrips:BaseParticle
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
			// Adds a random sideways spread of up to 150 either way to the caller's velocity.
			p.traj.X	+= Rand.GetRandomFloat(-150,150);
			p.size		= size;
			p.rotation	= rotation;
			p.flags		= Rand.GetRandomInt(25,30);
			p.owner		= owner;
			p.frame		= .5f;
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
			p.traj.Y += Game1.frameTime * 2000;
			// Damping only runs outside ±10, so speeds inside that band are left as they are.
			if(p.traj.X>10)
			{
				p.traj.X -= Game1.frameTime*500;
			}
			if(p.traj.X<-10)
			{
				p.traj.X += Game1.frameTime*500;
			}
			base.Update(p);
			
			// Checked after base.Update has moved the particle, so the pool spawns on the frame it
			// crosses y = 0. The -1 flags is unused because BloodPool picks its own cell.
			if(p.loc.Y>0)
			{
				p.exists = false;
				ParticleManager.AddSubtractiveParticle(
					ParticleCatalog.BLOOD_POOL,
					new Vector2(p.loc.X,0),
					new Vector2(0,0),
					1,
					0,
					-1,
					p.owner
				);
				if(Rand.CoinToss(.1f))
				{
					director.MapBlood.AddBlood(p.loc);
				}
			}
		}
		
		public override void Draw(Particle p, float brite)
		{
			float width  = 1;
			float height = 1;
			// Over the 0.5 lifetime, width shrinks from 1 to 0 and height grows from 1 to 2.
			// Within 50 units of the ground, height is also scaled by distance, so y = -25 halves
			// it.
			width  = p.frame*2;
			height = 1 + (.5f-p.frame)*2;
			if(p.loc.Y>-50)
			{
				height*=(p.loc.Y)/-50;
			}
			
			// Nothing is drawn once the particle is at or below the ground line.
			if(p.loc.Y<0)
			{
				Textures.tex[ParticleManager.spritesTexIdx].Draw(
					ScrollManager.GetScreenLoc(p.loc, 0),
					p.flags,
					new Vector2(width,height) * ScrollManager.cannedDepth[0] * p.size,
					0,
					.5f,
					1,
					1,
					p.frame
				);
			}
			base.Draw(p, brite);
		}
	}
}
