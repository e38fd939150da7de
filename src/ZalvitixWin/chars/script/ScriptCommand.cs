/*
 * Holds one script command with an integer and a string parameter.
 */
namespace ZalvitixWin.chars.script {
    public class ScriptCommand {
        public int command;
        public int iParam;
        public string sParam;
    }
}
