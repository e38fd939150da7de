/*
 * Runs the fighter-select steps on busts, reusing the two players who joined there. Cancel on an
 * unconfirmed or empty slot goes back to fighter select, and both confirming starts play.
 */
using ProjectFight.audio;
using ProjectFight.director;

namespace ProjectFight.menu.levels
{
	/// <summary>
	/// The same choice as SelectFighter, of a bust, for the players who joined there.
	/// </summary>
	public class SelectBust:SelectFighter
	{
		protected override int[] Selected()
		{
			return GameStateManager.selectedBust;
		}
		
		protected override string[] Names()
		{
			return System.Array.ConvertAll(Roster.rosterBust, r => r.name);
		}
		
		public override void Init()
		{
			base.Init();
			for(int s=0;s<slotKeys.Length;s++)
			{
				// Copies the key IDs that SelectFighter's Join stored, so no one has to join
				// again.
				slotKeys[s] = GameStateManager.gamepadIdx[s];
			}
		}
		
		protected override void Cancel(int s)
		{
			Sound.PlayCancel();
			if(s > -1 && confirmed[s])
			{
				confirmed[s] = false;
			}
			else
			{
				MenuMgr.DoLevelTrans(MenuMgr.LEVEL_SELECT_FIGHTER);
			}
		}
		
		protected override void Done()
		{
			MenuMgr.DoGoalTrans(MenuMgr.TRANS_GOAL_PLAY);
		}
	}
}
