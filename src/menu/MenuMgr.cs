/*
 * Runs the front-end menu as a set of screens held in a static array, and only the screen at index
 * level is updated and drawn each frame. Update polls four MenuKeys objects, updates the current
 * screen, and then advances a transition state machine that sets the public alpha value. Draw lays
 * down the background and the current screen, then adds a black overlay during full fades.
 * DoLevelTrans fades the current screen out, swaps to the goal screen and fades it back in.
 * DoGoalTrans fades the whole display to black before handing off to the game state manager. Init
 * must run before Update or Draw, since both index the arrays it builds.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace ProjectFight.menu
{
	public class MenuMgr
	{
		
		public const int LEVEL_MAIN = 0;
		public const int LEVEL_SELECT_FIGHTER = 1;
		public const int LEVEL_SELECT_BUST = 2;
		/// <summary>
		/// Sets the length of menuLevel, so every LEVEL_ constant must be below it.
		/// </summary>
		const int TOTAL_MENU_LEVELS = 3;
		
		public static menu.levels.MenuLevel[] menuLevel;
		public static int level;
		
		public const int TRANS_NONE = 0;
		public const int TRANS_IN = 1;
		public const int TRANS_OUT = 2;
		public const int TRANS_ALL_OUT = 3;
		public const int TRANS_ALL_IN = 4;
		public static int transState = TRANS_NONE;
		static int transGoalLevel;
		static int transGoalMode;
		
		public const int TRANS_GOAL_QUIT = 0;
		public const int TRANS_GOAL_PLAY = 1;
		
		static float transFrame;
		
		public static MenuKeys[] menuKeys;
		
		public static float alpha;
		
		internal static void Init()
		{
			menuLevel = new menu.levels.MenuLevel[TOTAL_MENU_LEVELS];
			menuLevel[LEVEL_MAIN] = new menu.levels.MainMenu();
			menuLevel[LEVEL_SELECT_FIGHTER] = new menu.levels.SelectFighter();
			menuLevel[LEVEL_SELECT_BUST] = new menu.levels.SelectBust();
			
			// Creates one MenuKeys for each index from 0 to 3 and passes that index to its
			// constructor.
			menuKeys = new MenuKeys[4];
			for(int i=0;i<menuKeys.Length;i++)
			{
				menuKeys[i] = new MenuKeys(i);
			}
			
			level = LEVEL_MAIN;
			menuLevel[LEVEL_MAIN].Init();
		}
		
		public static void Update()
		{
			// Resets to full opacity each frame. Only the TRANS_IN, TRANS_OUT and TRANS_ALL_IN
			// cases below overwrite it.
			alpha = 1;
			
			for(int i=0;i<menuKeys.Length;i++)
			{
				menuKeys[i].Update();
			}
			// The screen is updated before the transition advances. On the frame a level switch
			// happens, the outgoing screen has already had its update.
			menuLevel[level].Update();
			
			switch(transState)
			{
				case TRANS_IN:
					alpha = transFrame;
					transFrame += Game1.frameTime;
					if(transFrame > 1)
					{
						transState = TRANS_NONE;
					}
					break;
				// Alpha falls from 1 toward 0. Once transFrame passes 1, the goal screen becomes
				// current and is re-initialised, and the state flips to TRANS_IN so the new screen
				// fades up from 0.
				case TRANS_OUT:
					alpha = 1-transFrame;
					transFrame += Game1.frameTime;
					if(transFrame > 1)
					{
						transState = TRANS_IN;
						transFrame = 0;
						level = transGoalLevel;
						menuLevel[level].Init();
					}
					break;
				case TRANS_ALL_IN:
					alpha = transFrame;
					transFrame += Game1.frameTime;
					if(transFrame > 1)
					{
						transState = TRANS_NONE;
					}
					break;
				// Alpha stays at 1 here, because this fade is drawn as the black overlay in Draw.
				// Only TRANS_GOAL_PLAY has an action when the frame passes 1; TRANS_GOAL_QUIT
				// matches no case.
				case TRANS_ALL_OUT:
					transFrame += Game1.frameTime;
					if(transFrame > 1)
					{
						switch(transGoalMode)
						{
							case TRANS_GOAL_PLAY:
								director.GameStateManager.NewGame();
								break;
						}
					}
					break;
			}
		}
		
		public static void Draw()
		{
			ProjectTower.SpriteTools.BeginAlpha();
			
			background.BackgroundMgr.DrawBack(.25f,.3f,.5f);
			
			menuLevel[level].Draw();
			
			// Sets the overlay opacity, which rises from 0 to 1 during TRANS_ALL_OUT and falls
			// from 1 to 0 during TRANS_ALL_IN. For example, transFrame 0.25 gives 0.25 or 0.75.
			float bAlpha = 0;
			switch(transState)
			{
				case TRANS_ALL_OUT:
					bAlpha = transFrame;
					break;
				case TRANS_ALL_IN:
					bAlpha = 1-transFrame;
					break;
			}
			if(bAlpha > 0)
			{
				ProjectTower.SpriteTools.sprite.Draw(
					Game1.nullTex,
					new Rectangle(0,0,(int)ScrollManager.screenSize.X,(int)ScrollManager.screenSize.Y),
					new Color(0,0,0,bAlpha)
				);
			}
			
			ProjectTower.SpriteTools.End();
		}
		
		internal static void DoGoalTrans(int goal)
		{
			transGoalMode = goal;
			transState = TRANS_ALL_OUT;
			transFrame = 0;
		}
		
		internal static void DoLevelTrans(int level)
		{
			transGoalLevel = level;
			transState = TRANS_OUT;
			transFrame = 0;
		}
		internal static void TransitionBackIn()
		{
			// Re-enters on fighter select and starts fading the black overlay away.
			level = LEVEL_SELECT_FIGHTER;
			menuLevel[LEVEL_SELECT_FIGHTER].Init();
			transState = TRANS_ALL_IN;
			transFrame = 0;
			director.GameStateManager.state = director.GameStateManager.STATE_MENU;
		}
	}
}
