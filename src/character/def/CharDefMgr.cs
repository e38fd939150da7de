/*
 * Loads each named character definition from character/data/<name>.zsx into a static array indexed
 * by the DEF_ constants; Init must run before any code reads charDefList.
 */
using xCharEdit.Character;

namespace ProjectFight.character.def {
    public class CharDefMgr {

        public const int DEF_BLUE_GUY = 0;

        
        public const int TOTAL_DEFS = 1;


        public static CharDef[] charDefList;

        public static void Init()
        {
            string[] names = { "blueguy" };

            charDefList = new CharDef[names.Length];
            for (int a = 0; a < names.Length; a++)
            {
                charDefList[a] = new CharDef("character/data/" + names[a] + ".zsx");
            }
        }
    }
}
