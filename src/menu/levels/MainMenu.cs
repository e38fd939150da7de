/*
 * Title screen: the first accept from any player plays a sound and opens fighter select, once no
 * transition is running.
 */
using Microsoft.Xna.Framework;

namespace ProjectFight.menu.levels
{
	public class MainMenu:MenuLevel
	{
		public override void Update()
		{
			if(!CanInput())
			{
				return;
			}
			foreach(MenuKeys k in MenuMgr.menuKeys)
			{
				if(k.keyAccept)
				{
					audio.Sound.PlayAccept();
					MenuMgr.DoLevelTrans(MenuMgr.LEVEL_SELECT_FIGHTER);
					return;
				}
			}
		}
		
		public override void Draw()
		{
			DrawText("Press Q or L to start", ScrollManager.screenSize / 2f, Color.White);
		}
	}
}
