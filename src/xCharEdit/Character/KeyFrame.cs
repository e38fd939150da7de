/*
 * Builds a keyframe from a line already split into tokens: the first three give frame reference,
 * duration and blend flag, and every further token becomes one script command.
 */
using System.Globalization;
using ZalvitixWin.chars.script;

namespace xCharEdit.Character {
    /// <summary>
    /// Line form: frameRef duration lerp(0/1) then script commands as command[:iParam[:sParam]].
    /// </summary>
    public class KeyFrame {
        /// <summary>
        /// Marks the end of an animation: frameRef -1, duration 0, no script.
        /// </summary>
        public static readonly KeyFrame End = new KeyFrame(new[] { "-1", "0", "0" });

        public int frameRef;
        public int duration;
        public bool lerp;
        ScriptCommand[] script;

        public KeyFrame(string[] t) {
            frameRef = int.Parse(t[0]);
            duration = int.Parse(t[1]);
            // Only the exact token "1" turns blending on.
            lerp = t[2] == "1";
            script = new ScriptCommand[t.Length - 3];
            for (int i = 0; i < script.Length; i++) {
                // For example "5:12:jump" gives command 5, iParam 12 and sParam "jump"; "5" or
                // "5::x" leave iParam 0, and text after a third colon is dropped.
                string[] c = t[i + 3].Split(':');
                script[i] = new ScriptCommand {
                    command = int.Parse(c[0]),
                    iParam = c.Length > 1 && c[1] != "" ? int.Parse(c[1], CultureInfo.InvariantCulture) : 0,
                    sParam = c.Length > 2 ? c[2] : ""
                };
            }
        }

        public ScriptCommand[] GetScriptCommandArray() {
            return script;
        }

        public ScriptCommand GetScriptCommand(int i) {
            return script[i];
        }
    }
}
