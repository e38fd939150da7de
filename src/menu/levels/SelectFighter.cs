/*
 * Lets two players pick from a list of names, keeping per-slot state in two arrays and writing
 * each choice straight into the GameStateManager array that Selected returns. Update walks every
 * MenuKeys set each tick; a cancel, or the confirm that completes both slots, ends the tick at
 * once. SelectBust overrides Selected, Names, Init, Cancel and Done to run the same steps on
 * busts.
 */
using Microsoft.Xna.Framework;
using ProjectFight.audio;
using ProjectFight.director;

namespace ProjectFight.menu.levels
{
	/// <summary>
	/// Two slots: a MenuKeys joins the first free one with accept, steps through the roster with
	/// left and right, and confirms with accept; cancel takes the last step back.
	/// </summary>
	public class SelectFighter:MenuLevel
	{
		/// <summary>
		/// The MenuKeys ID in each slot, or -1 for a free slot.
		/// </summary>
		protected int[] slotKeys = new int[GameStateManager.TOTAL_GAMEPADS];
		/// <summary>
		/// Update checks only slots 0 and 1 when deciding whether both are confirmed.
		/// </summary>
		protected bool[] confirmed = new bool[GameStateManager.TOTAL_GAMEPADS];
		
		protected virtual int[] Selected()
		{
			return GameStateManager.selectedRosterCharacter;
		}
		
		protected virtual string[] Names()
		{
			return System.Array.ConvertAll(Roster.rosterCharacter, r => r.name);
		}
		
		public override void Init()
		{
			for(int s=0;s<slotKeys.Length;s++)
			{
				slotKeys[s] = -1;
				confirmed[s] = false;
			}
		}
		
		public override void Update()
		{
			if(!CanInput())
			{
				return;
			}
			for(int i=0;i<MenuMgr.menuKeys.Length;i++)
			{
				MenuKeys k = MenuMgr.menuKeys[i];
				// -1 when this keys set has not joined a slot.
				int s = System.Array.IndexOf(slotKeys, i);
				if(k.keyCancel)
				{
					Cancel(s);
					return;
				}
				if(k.keyAccept)
				{
					if(s < 0)
					{
						// s stays -1 here, so the press that joins does not also move a cursor
						// this tick.
						Join(i);
					}
					else if(!confirmed[s])
					{
						Sound.PlayAccept();
						confirmed[s] = true;
						if(confirmed[0] && confirmed[1])
						{
							Done();
							return;
						}
					}
				}
				// A confirm made earlier in this pass already set confirmed[s], so the cursor no
				// longer moves.
				if(s > -1 && !confirmed[s])
				{
					int count = Names().Length;
					if(k.keyRight)
					{
						Sound.PlayNext();
						// Wraps at both ends: with 4 names, right from 3 gives 0, and left from 0
						// gives (0+3)%4 = 3, as adding count first keeps the value from going
						// negative.
						Selected()[s] = (Selected()[s] + 1) % count;
					}
					if(k.keyLeft)
					{
						Sound.PlayPrevious();
						Selected()[s] = (Selected()[s] + count - 1) % count;
					}
				}
			}
		}
		
		void Join(int keysID)
		{
			// Takes the first free slot; with both slots taken the press does nothing and plays no
			// sound.
			int s = System.Array.IndexOf(slotKeys, -1);
			if(s > -1)
			{
				Sound.PlayAccept();
				slotKeys[s] = keysID;
				// Stored so that SelectBust can give the same keys the same slot.
				GameStateManager.gamepadIdx[s] = keysID;
			}
		}
		
		protected virtual void Cancel(int s)
		{
			// Steps back one stage at a time: unconfirm, then leave the slot, and only when no one
			// has joined does a cancel from a keys set with no slot return to the main menu.
			Sound.PlayCancel();
			if(s > -1 && confirmed[s])
			{
				confirmed[s] = false;
			}
			else if(s > -1)
			{
				slotKeys[s] = -1;
			}
			else if(slotKeys[0] < 0 && slotKeys[1] < 0)
			{
				MenuMgr.DoLevelTrans(MenuMgr.LEVEL_MAIN);
			}
		}
		
		protected virtual void Done()
		{
			MenuMgr.DoLevelTrans(MenuMgr.LEVEL_SELECT_BUST);
		}
		
		public override void Draw()
		{
			string[] names = Names();
			Vector2 centre = ScrollManager.screenSize / 2f;
			float spacing = font.LineSpacing * 1.2f;
			// Centres the list vertically: with 3 names, the first row is one spacing above the
			// centre.
			Vector2 top = centre - new Vector2(0, spacing * (names.Length - 1) / 2f);
			for(int n=0;n<names.Length;n++)
			{
				DrawText(names[n], top + new Vector2(0, spacing * n), Color.White);
			}
			for(int s=0;s<slotKeys.Length;s++)
			{
				// Player 1 points from the left, player 2 from the right.
				float side = s == 0 ? -1 : 1;
				if(slotKeys[s] < 0)
				{
					// The prompt sits 60% of the half-width out from the centre, one row above the
					// list.
					DrawText("P" + (s + 1) + ": press accept", new Vector2(centre.X + side * centre.X * .6f, top.Y - spacing), Color.Gray);
					continue;
				}
				Color color = confirmed[s] ? Color.Yellow : Color.Orange;
				// The cursor sits 220 pixels to its side, on the row of the selected name.
				DrawText(s == 0 ? "P1 >" : "< P2", top + new Vector2(side * 220, spacing * Selected()[s]), color);
			}
		}
	}
}
