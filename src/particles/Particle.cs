using Microsoft.Xna.Framework;

namespace ProjectFight.particles
{
	/// <summary>
	/// One particle's state; ParticleCatalog.particle[type] drives it.
	/// </summary>
	public class Particle
	{
		public bool exists;
		public int type;
		public Vector2 loc;
		public Vector2 traj;
		public float frame;
		public float size;
		public float rotation;
		public float rDir;
		public int flags;
		public int owner;
		public bool grounded;
	}
}
