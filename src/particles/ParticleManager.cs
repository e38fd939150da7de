/*
 * Keeps four fixed pools of 1024 reusable particles, one for each blend layer, and hands each live
 * particle to its ParticleCatalog entry by type for setup, update and drawing. Adding takes the
 * first free slot in a layer, and Reset frees every slot without reallocating. The back-refract
 * layer is drawn behind the fighters; the subtractive, normal and additive layers are drawn in
 * front, each in a sprite batch begun in its own blend mode. Init must run after
 * Textures.LoadContent.
 */
using System;
using Microsoft.Xna.Framework;
using ProjectFight.TextureSheet;

namespace ProjectFight.particles
{
	/// <summary>
	/// Fixed pools of particles, one per blending layer.
	/// </summary>
	public class ParticleManager
	{
		const int LAYER_NORMAL = 0;
		const int LAYER_ADDITIVE = 1;
		const int LAYER_SUBTRACTIVE = 2;
		const int LAYER_BACK_REFRACT = 3;
		const int TOTAL_LAYERS = 4;
		const int MAX_PARTICLES = 1024;

		public static int spritesTexIdx;
		/// <summary>
		/// Indexed [layer][slot]; the objects are made once in Init and reused.
		/// </summary>
		static Particle[][] particle;

		public static void Init()
		{
			// -1 when no sheet is named particles.
			spritesTexIdx = Textures.GetTextureIdx("particles");
			particle = new Particle[TOTAL_LAYERS][];
			for(int l=0;l<TOTAL_LAYERS;l++)
			{
				particle[l] = new Particle[MAX_PARTICLES];
				for(int i=0;i<MAX_PARTICLES;i++)
				{
					particle[l][i] = new Particle();
				}
			}
		}

		public static void Reset()
		{
			foreach(Particle[] layer in particle)
			{
				foreach(Particle p in layer)
				{
					// Clears only exists; the other fields keep old values until a later Add sets
					// them again.
					p.exists = false;
				}
			}
		}

		/// <summary>
		/// Nothing is added when the layer is full.
		/// </summary>
		static void Add(int layer, int type, Vector2 loc, Vector2 traj, float size, float rotation, int flags, int owner)
		{
			// A linear scan, so an add into a nearly full layer checks up to 1024 slots.
			foreach(Particle p in particle[layer])
			{
				if(!p.exists)
				{
					// Set before the catalog's Init, because Update and Draw pick the catalog
					// entry by this type.
					p.type = type;
					ParticleCatalog.particle[type].Init(p, loc, traj, size, rotation, flags, owner);
					return;
				}
			}
		}

		public static void AddNormalParticle(int type, Vector2 loc, Vector2 traj, float size, float rotation, int flags, int owner)
		{
			Add(LAYER_NORMAL, type, loc, traj, size, rotation, flags, owner);
		}

		public static void AddAdditiveParticle(int type, Vector2 loc, Vector2 traj, float size, float rotation, int flags, int owner)
		{
			Add(LAYER_ADDITIVE, type, loc, traj, size, rotation, flags, owner);
		}

		public static void AddSubtractiveParticle(int type, Vector2 loc, Vector2 traj, float size, float rotation, int flags, int owner)
		{
			Add(LAYER_SUBTRACTIVE, type, loc, traj, size, rotation, flags, owner);
		}

		public static void AddBackRefractParticle(int type, Vector2 loc, Vector2 traj, float size, float rotation, int flags, int owner)
		{
			Add(LAYER_BACK_REFRACT, type, loc, traj, size, rotation, flags, owner);
		}

		/// <summary>
		/// The direction a trigger part points: the art faces left, so rotation 0 points to -x,
		/// and a fighter facing right gets the mirror image.
		/// </summary>
		public static Vector2 GetTrajFromFaceRot(int face, float rotation)
		{
			// Rotation 0 gives (1,0) for a fighter not facing left and (-1,0) for one facing left;
			// rotation pi/2 gives (0,1), flipped to (0,-1).
			Vector2 dir = new Vector2((float)Math.Cos(rotation), (float)Math.Sin(rotation));
			if(face == character.Character.FACE_LEFT)
			{
				dir = -dir;
			}
			return dir;
		}

		public static void Update()
		{
			foreach(Particle[] layer in particle)
			{
				foreach(Particle p in layer)
				{
					if(p.exists)
					{
						// An entry may clear exists during its own Update, as Hit does, which
						// frees the slot at once.
						ParticleCatalog.particle[p.type].Update(p);
					}
				}
			}
		}

		/// <summary>
		/// The layer drawn behind the fighters.
		/// </summary>
		public static void DrawBack()
		{
			ProjectTower.SpriteTools.BeginAlpha();
			DrawLayer(LAYER_BACK_REFRACT);
			ProjectTower.SpriteTools.End();
		}

		/// <summary>
		/// The layers drawn in front of the fighters.
		/// </summary>
		public static void Draw()
		{
			// Subtractive goes first, so its darkening lies under the normal and additive
			// particles drawn after it.
			ProjectTower.SpriteTools.BeginSubtractive();
			DrawLayer(LAYER_SUBTRACTIVE);
			ProjectTower.SpriteTools.End();
			ProjectTower.SpriteTools.BeginAlpha();
			DrawLayer(LAYER_NORMAL);
			ProjectTower.SpriteTools.End();
			ProjectTower.SpriteTools.BeginAdditive();
			DrawLayer(LAYER_ADDITIVE);
			ProjectTower.SpriteTools.End();
		}

		static void DrawLayer(int layer)
		{
			foreach(Particle p in particle[layer])
			{
				if(p.exists)
				{
					ParticleCatalog.particle[p.type].Draw(p, 1f);
				}
			}
		}
	}
}
