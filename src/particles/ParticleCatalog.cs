/*
 * Builds the table of particle behaviours, with one BaseParticle subclass instance per type id.
 * Callers pick a behaviour by indexing particle with one of the constants. Every Init, Update and
 * Draw call receives the Particle it acts on, so one instance can serve many live particles of its
 * type. Init must run before any lookup.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace ProjectFight.particles
{
	internal class ParticleCatalog
	{
		public const int SMOKE			= 0x00;
		public const int HIT			= 0x01;
		public const int BLOOD_SPRAY	= 0x02;
		public const int BUST			= 0x03;
		public const int BLOOD_DRIPS	= 0x04;
		public const int BLOOD_POOL		= 0x05;
		public const int BLOOD_JET		= 0x06;
		public const int BLOOD_JET_REFRACT = 0x07;
		public const int SKULL_BIT		= 0x08;
		public const int HIT_BIT		= 0x09;
		public const int BLOOD_CLOUD	= 0x0a;
		/// <summary>
		/// Array length, one past the highest id. A new type needs its own id below this value,
		/// this value raised to match, and its slot filled in Init; otherwise lookups for it find
		/// null.
		/// </summary>
		public const int TOTAL_PARTICLES = 0x0b;
		
		public static ProjectFight.particles.particles.BaseParticle[] particle;
		
		public static void Init()
		{
			// Every slot from 0x00 to 0x0a is filled below, so no entry stays null after Init.
			particle = new ProjectFight.particles.particles.BaseParticle[TOTAL_PARTICLES];
			
			particle[SMOKE]				= new ProjectFight.particles.particles.pyro.Smoke();
			particle[HIT]				= new ProjectFight.particles.particles.hit.Hit();
			particle[BLOOD_SPRAY]		= new ProjectFight.particles.particles.gore.BloodSpray();
			particle[BUST]				= new ProjectFight.particles.particles.debris.Bust();
			particle[BLOOD_DRIPS]		= new ProjectFight.particles.particles.gore.BloodDrips();
			particle[BLOOD_POOL]		= new ProjectFight.particles.particles.gore.BloodPool();
			particle[BLOOD_JET]			= new ProjectFight.particles.particles.gore.BloodJet();
			particle[BLOOD_JET_REFRACT]	= new ProjectFight.particles.particles.gore.BloodJetRefract();
			particle[SKULL_BIT]			= new ProjectFight.particles.particles.gore.SkullBit();
			particle[HIT_BIT]			= new ProjectFight.particles.particles.gore.HitBit();
			particle[BLOOD_CLOUD]		= new ProjectFight.particles.particles.gore.BloodCloud();
		}
	}
}
