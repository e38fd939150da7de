/*
 * Very short impact streak with a lifetime of 0.05 to 0.15. It flies straight at its launch
 * velocity with no gravity, rotated along that velocity, and widens while it fades.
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
	internal class HitBit:BaseParticle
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
			p.rotation	= Trig.GetAngle(p.traj, new Vector2(0,0));
			// flags becomes a random sprite cell, and the caller's flags are not used.
			p.flags		= Rand.GetRandomInt(1,5);
			p.owner		= owner;
			p.frame		= Rand.GetRandomFloat(.05f,.15f);
			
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
			// Width is (0.5 − frame) × 2, so frame 0.15 gives 0.7, rising toward 1. Height is
			// fixed at 0.1, and alpha frame × 4 drops from at most 0.6 to 0.
			float width = (.5f-p.frame)*2;
			Textures.tex[ParticleManager.spritesTexIdx].Draw(
				ScrollManager.GetScreenLoc(p.loc, 0),
				p.flags,
				new Vector2(width,.1f) * ScrollManager.cannedDepth[0],
				p.rotation,
				1,
				1,
				1,
				p.frame*4
			);
			base.Draw(p, brite);
		}
	}
}
