/*
 * Streak of blood launched with the given velocity, pulled down by gravity, and drawn as a sprite
 * stretched along its screen-space motion. When it crosses the ground line it becomes a BloodPool
 * particle and may add a map blood mark. It plays the spatter sound when it ends, whether by
 * landing or by its 0.5 lifetime running out.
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
	internal class BloodJet:BaseParticle
	{
		public override void Init(Particle p, Vector2 loc, Vector2 traj, float size, float rotation, int flags, int owner)
		{
			p.loc		= loc;
			p.traj		= traj;
			p.size		= size;
			p.rotation	= Trig.GetAngle(p.traj, new Vector2(0,0));
			p.flags		= Rand.GetRandomInt(49,55);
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
			base.Update(p);
			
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
			
			// Covers both ways the particle can end: landing, handled above, and the countdown in
			// base.Update.
			if(!p.exists)
			{
				Sound.PlaySpre(Sound.SPRE_SPATTER);
			}
		}
		
		public override void Draw(Particle p, float brite)
		{
			float width  = 1;
			float height = .5f;
			// Height grows from 0.5 to 0.75 as frame counts down from 0.5 to 0.
			height = .5f + (.5f-p.frame)*.5f;
			// Rebuilds last frame's position from the current velocity, so the streak length
			// tracks this frame's screen movement. For example, 200 screen pixels of movement
			// gives width 10.
			Vector2 prevLoc = p.loc - p.traj*Game1.frameTime;
			Vector2 sLoc = ScrollManager.GetScreenLoc(p.loc, 0);
			Vector2 pLoc = ScrollManager.GetScreenLoc(prevLoc, 0);
			width = Trig.GetDist(sLoc, pLoc)*.05f;
			// Rotation is recomputed here in Draw, overwriting the value set in Init.
			p.rotation = Trig.GetAngle(sLoc, pLoc);
			
			if(p.loc.Y<0)
			{
				// Alpha p.frame × 2 runs from 1 down to 0 over the lifetime.
				Textures.tex[ParticleManager.spritesTexIdx].Draw(
					sLoc,
					p.flags,
					new Vector2(width,height) * ScrollManager.cannedDepth[0] * p.size,
					p.rotation,
					.5f,
					1,
					1,
					p.frame*2
				);
			}
			base.Draw(p, brite);
		}
	}
}
