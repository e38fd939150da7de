using Microsoft.Xna.Framework.Input;

namespace ProjectFight.menu
{
	public class KeyboardMgr
	{
		public static KeyboardState ks;
		/// <summary>
		/// Last frame's state, for telling a new press from a held key.
		/// </summary>
		public static KeyboardState pks;
		
		public static void Update()
		{
			pks = ks;
			ks = Keyboard.GetState();
		}
	}
}
