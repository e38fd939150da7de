/*
 * An invisible contact particle. Each Update tests every live, solid fighter other than its owner
 * against its point with a margin of 40; on the first touch it strikes that fighter and removes
 * itself. Strike takes the damage from the trigger type, shakes the screen, turns the victim
 * toward the attacker and sprays particles away from the attacker, then picks death, knock-up or
 * stagger.
 */
using Microsoft.Xna.Framework;
using ProjectTower;
using ProjectFight.audio;
using ProjectFight.character;
using ProjectFight.director;
using xCharEdit;

namespace ProjectFight.particles.particles.hit
{
	/// <summary>
	/// An attack's contact: for its short life it tests the other fighters, and strikes the first
	/// one it touches. flags is the trigger type and owner the attacker's ID.
	/// </summary>
	internal class Hit:BaseParticle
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
			p.frame		= .1f;
			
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
			foreach(Character c in CharMgr.character)
			{
				if(c.exists && !c.ethereal && c.ID != p.owner && c.rect.CheckHitPoint(p.loc, 40))
				{
					Strike(p, c);
					// Removed at once, so one contact strikes only one fighter.
					p.exists = false;
					return;
				}
			}
			base.Update(p);
		}
		
		static float GetDamage(int type)
		{
			switch(type)
			{
				case Triggers.TRIGGER_SLAM_MAIN:
					return 25;
				case Triggers.TRIGGER_BUMP:
					return 10;
				default:
					return 15;
			}
		}
		
		static void Strike(Particle p, Character victim)
		{
			// owner is used as a character ID in Update and as an index here, so the two must
			// match.
			Character attacker = CharMgr.character[p.owner];
			victim.hp -= GetDamage(p.flags);
			Sound.PlaySnd("hit");
			QuakeManager.SetQuake(p.flags == Triggers.TRIGGER_SLAM_MAIN ? .5f : .25f, p.loc);
			
			// An attacker to the victim's right turns the victim to face right.
			victim.face = attacker.loc.X > victim.loc.X ? Character.FACE_RIGHT : Character.FACE_LEFT;
			// Blood flies away from the attacker.
			float away = victim.face == Character.FACE_RIGHT ? -1 : 1;
			for(int i=0;i<8;i++)
			{
				// 28 particles per strike across four layers; any layer that is full drops its
				// share.
				ParticleManager.AddAdditiveParticle(ParticleCatalog.HIT_BIT, p.loc, Rand.GetRandomVec2(-1500,1500,-1500,1500), 1, 0, -1, p.owner);
			}
			for(int i=0;i<12;i++)
			{
				ParticleManager.AddBackRefractParticle(ParticleCatalog.BLOOD_SPRAY, p.loc, new Vector2(away*Rand.GetRandomFloat(100,600), Rand.GetRandomFloat(-800,-200)), Rand.GetRandomFloat(.5f,1.2f), 0, -1, p.owner);
			}
			for(int i=0;i<4;i++)
			{
				ParticleManager.AddNormalParticle(ParticleCatalog.BLOOD_CLOUD, p.loc, new Vector2(away*Rand.GetRandomFloat(50,300), Rand.GetRandomFloat(-300,-50)), Rand.GetRandomFloat(.5f,1.5f), 0, -1, p.owner);
				ParticleManager.AddSubtractiveParticle(ParticleCatalog.BLOOD_DRIPS, p.loc, new Vector2(away*Rand.GetRandomFloat(0,200), Rand.GetRandomFloat(-400,0)), Rand.GetRandomFloat(.25f,.7f), 0, -1, p.owner);
			}
			
			// Strictly below zero: a victim at 25 hp hit by a slam ends at exactly 0 and is
			// smashed, not killed.
			if(victim.hp < 0)
			{
				victim.anim.SetAnimation("death");
			}
			else if(p.flags == Triggers.TRIGGER_SLAM_MAIN)
			{
				victim.SetJump(900);
				victim.traj.X = away*300;
				victim.anim.SetAnimation("smashed", true, true);
			}
			else
			{
				victim.anim.SetAnimation("staggered", true, true);
			}
		}
	}
}
