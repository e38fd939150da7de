/*
 * Short-lived blood puff that arcs under gravity and keeps itself rotated along its velocity. It
 * draws a random sprite cell tinted dark red, with alpha equal to half its remaining lifetime.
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
	internal class BloodCloud:BaseParticle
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
			// The caller's rotation is replaced by the trajectory angle.
			p.rotation	= Trig.GetAngle(p.traj, new Vector2(0,0));
			// flags holds a random sprite-sheet cell index, and the caller's flags are ignored.
			p.flags		= Rand.GetRandomInt(18,25);
			p.owner		= owner;
			p.frame		= Rand.GetRandomFloat(.3f,.6f);
			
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
			p.traj.Y += 800*Game1.frameTime;
			p.rotation = Trig.GetAngle(p.traj, new Vector2(0,0));
			base.Update(p);
		}
		
		public override void Draw(Particle p, float brite)
		{
			// Colour is (0.4, 0, 0) with alpha p.frame × 0.5, so a 0.6 lifetime starts at 0.3 and
			// fades to 0.
			Textures.tex[ParticleManager.spritesTexIdx].Draw(
				ScrollManager.GetScreenLoc(p.loc, 0),
				p.flags,
				new Vector2(1,1) * ScrollManager.cannedDepth[0] * p.size,
				p.rotation,
				.4f,
				0,
				0,
				p.frame * .5f
			);
			base.Draw(p, brite);
		}
	}
}
