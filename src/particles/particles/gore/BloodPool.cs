/*
 * Ground-level blood splat that moves only by the velocity it is given, spreads as it ages, and
 * fades over a fixed 0.5 lifetime.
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
	internal class BloodPool:BaseParticle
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
			// flags becomes a random sprite cell, ignoring the caller's flags, which the droplets
			// and jets pass as -1.
			p.flags		= Rand.GetRandomInt(30,40);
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
			base.Update(p);
		}
		
		public override void Draw(Particle p, float brite)
		{
			// Scale is flattened to half height and grows from 1× to 1.5× p.size as frame falls
			// from 0.5 to 0. Alpha starts at 0.75 and ends at 0.
			Textures.tex[ParticleManager.spritesTexIdx].Draw(
				ScrollManager.GetScreenLoc(p.loc, 0),
				p.flags,
				new Vector2(1,.5f) * ScrollManager.cannedDepth[0] * p.size * (1+(.5f-p.frame)),
				0,
				.5f,
				1,
				1,
				p.frame*1.5f
			);
			base.Draw(p, brite);
		}
	}
}
