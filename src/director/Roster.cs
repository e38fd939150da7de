/*
 * Static tables of four selectable fighters and four busts, indexed by the selection arrays in
 * GameStateManager. The texture strings are handed to Character.Init in GameStateManager, each
 * paired with a damage texture. Init must run before a game starts, because NewGame reads these
 * arrays.
 */
using ProjectFight.character.def;

namespace ProjectFight.director {
    public class Roster {
        public struct RosterCharacter {
            public string name;
            public string texture;
            public string dmgTexture;
            /// <summary>
            /// Every entry uses CharDefMgr.DEF_BLUE_GUY, so the four fighters differ only in their
            /// names and textures.
            /// </summary>
            public int defIdx;

            public RosterCharacter(string name, string texture, string dmgTexture, int defIdx) {
                this.name = name;
                this.texture = texture;
                this.dmgTexture = dmgTexture;
                this.defIdx = defIdx;
            }
        }

        public struct RosterBust {
            public string name;
            public string texture;
            public string dmgTexture;

            public RosterBust(string name, string texture, string dmgTexture) {
                this.name = name;
                this.texture = texture;
                this.dmgTexture = dmgTexture;
            }
        }

        public static RosterCharacter[] rosterCharacter;
        public static RosterBust[] rosterBust;

        public static void Init() {
            // Array positions are the values stored in selectedRosterCharacter, so reordering the
            // entries changes what each index selects.
            rosterCharacter = new RosterCharacter[4];
            rosterCharacter[0] = new RosterCharacter("UK", "blueguy", "blueguy_dmg", CharDefMgr.DEF_BLUE_GUY);
            rosterCharacter[1] = new RosterCharacter("Murka", "greenguy", "greenguy_dmg", CharDefMgr.DEF_BLUE_GUY);
            rosterCharacter[2] = new RosterCharacter("Japan", "japanguy", "japanguy_dmg", CharDefMgr.DEF_BLUE_GUY);
            rosterCharacter[3] = new RosterCharacter("Rus", "rusguy", "rusguy_dmg", CharDefMgr.DEF_BLUE_GUY);
            
            // Stored in selectedBust; a bust is chosen separately from the fighter, so any bust
            // can pair with any character.
            rosterBust = new RosterBust[4];
            rosterBust[0] = new RosterBust("Obama", "bust_obama", "bust_obama_dmg");
            rosterBust[1] = new RosterBust("Teresa", "bust_teresa", "bust_teresa_dmg");
            rosterBust[2] = new RosterBust("Gorbachev", "bust_gorbachev", "bust_gorbachev_dmg");
            rosterBust[3] = new RosterBust("Lama", "bust_lama", "bust_lama_dmg");
        }
    }
}
