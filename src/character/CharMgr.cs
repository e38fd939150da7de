/*
 * Keeps the fixed set of characters in static slots and runs their updates and drawing. Init must
 * run before Update or Draw, because both index into the array it creates. Update advances every
 * existing character and clamps every slot's X position into the level. It then eases each close
 * pair of existing characters toward positions minWindow apart around their midpoint.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using ProjectFight.character.def;

namespace ProjectFight.character
{
    public class CharMgr
    {
        /// <summary>
        /// list of characters
        /// </summary>
        public const int MAX_CHARS = 4;
        /// <summary>
        /// Slot i is built with ID i.
        /// </summary>
        public static Character[] character;

        /// <summary>
        /// initialize the character manager
        /// </summary>
        public static void Init()
        {   
            character = new Character[MAX_CHARS];
            for (int i = 0; i < character.Length; i++)
			{
				character[i] = new Character(i);
			}
        }

        public static void Update(float frameTime)
        {
            int i;
            for (i = 0; i < character.Length; i++ )
            {
                if (character[i].exists)
                {
                    character[i].Update(frameTime);
                }
            }

            // Minimum horizontal gap between two characters, and the half-width of the level.
            float minWindow = 100f;
            float mapWidth = 1000f;
            //keep characters inside the level
            for (int j=0;j<character.Length;j++)
            {
                if (character[j].loc.X < -mapWidth)
                {
                    character[j].loc.X = -mapWidth;
                }
                if (character[j].loc.X > mapWidth)
                {
                    character[j].loc.X = mapWidth;
                }
            }
            
            // Each ordered pair is visited, so a close pair is pushed twice per update.
            for (int j=0;j<character.Length;j++)
            {
                for (int k=0;k<character.Length;k++)
                {
                    if (j != k && character[j].exists && character[k].exists)
                    {
                        float diff = Math.Abs(character[j].loc.X - character[k].loc.X);
                        if (diff < minWindow)
                        {
                            float midPoint = ((character[j].loc.X + character[k].loc.X) * 0.5f);
                            // The midpoint is kept at least half a gap inside the edges, so both
                            // targets stay inside the clamped range.
                            if (midPoint < -mapWidth + (minWindow*0.5f))
                            {
                                midPoint = -mapWidth + (minWindow * 0.5f);
                            }
                            if (midPoint > mapWidth - (minWindow * 0.5f))
                            {
                                midPoint = mapWidth - (minWindow * 0.5f);
                            }

                            float char1Pt=0f;
                            float char2Pt=0f;
                            // Each character keeps its side: X values of 0 and 40 give a midpoint
                            // of 20 and targets of -30 and 70.
                            if (character[j].loc.X < character[k].loc.X)
                            {
                                char1Pt = midPoint - (minWindow*0.5f);
                                char2Pt = midPoint + (minWindow*0.5f);
                            }
                            else
                            {
                                char1Pt = midPoint + (minWindow*0.5f);
                                char2Pt = midPoint - (minWindow*0.5f);                                
                            }

                            // Each pass moves a character frameTime * 10 of the way to its target:
                            // at frameTime 1/60 the character at 0 moves by (-30 - 0) / 6 = -5.
                            character[j].loc.X += (char1Pt - character[j].loc.X) * Game1.frameTime * 10;
                            character[k].loc.X += (char2Pt - character[k].loc.X) * Game1.frameTime * 10;
                        }
                    }
                }
            }
        }

        public static void Draw()
        {

            for (int i = 0; i < character.Length; i++)
			{
                if (character[i].exists)
                {
					character[i].Draw();
                }
			}
        }
    }
}
