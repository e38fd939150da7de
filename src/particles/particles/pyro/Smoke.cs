/*
 * A smoke puff with a random cell and slow spin that accelerates upward and grows by one size unit
 * a second. It is drawn grey, with half of frame as its alpha.
 */
using Microsoft.Xna.Framework;
using ProjectTower;
using ProjectFight.TextureSheet;

namespace ProjectFight.particles.particles.pyro
{
	/// <summary>
	/// Rises slowly, grows and fades.
	/// </summary>
	internal class Smoke:BaseParticle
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
			// Picks sheet cells 59 to 62.
			p.flags		= Rand.GetRandomInt(59,63);
			p.owner		= owner;
			p.frame		= 1;
			p.rDir		= Rand.GetRandomFloat(-1,1);
			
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
			// y grows downward, so subtracting speeds the puff upward by 100 a second each second.
			p.traj.Y -= 100*Game1.frameTime;
			p.size += Game1.frameTime;
			p.rotation += p.rDir * Game1.frameTime;
			base.Update(p);
		}
		
		public override void Draw(Particle p, float brite)
		{
			// Alpha starts at 0.5, from frame 1 halved.
			Textures.tex[ParticleManager.spritesTexIdx].Draw(
				ScrollManager.GetScreenLoc(p.loc, 0),
				p.flags,
				new Vector2(1,1) * ScrollManager.cannedDepth[0] * p.size,
				p.rotation,
				.5f,
				.5f,
				.5f,
				p.frame * .5f
			);
			base.Draw(p, brite);
		}
	}
}
