/*
 * Reads and writes display settings as key=value lines in ./config/config.ini. The values live in
 * static fields whose initial values act as defaults, kept whenever a line is missing or cannot be
 * parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ProjectFight.config {
    /// <summary>
    /// This manages the .ini file
    /// </summary>
    public class ConfigMgr {

        public static int displayWidth = 1280;
        public static int displayHeight = 720;
        public static int fullScreen = 0;

        const string DISPLAY_WIDTH = "display_width";
        const string DISPLAY_HEIGHT = "display_height";
        const string FULLSCREEN = "fullscreen";

        const char EQUALS = '=';

        public static void Read() {
           
            // A missing file throws here, outside the try.
            string[] contents = File.ReadAllLines("./config/config.ini");
            foreach (string a in contents) {
                if (a.Contains(EQUALS)) {
                    try {
                        // Split cuts at every '=', so the value is the text between the first and
                        // second '='. Keys must match exactly, so spaces around the name cause the
                        // line to be ignored. A bad number throws inside the try and is skipped,
                        // leaving the previous value.
                        string[] split = a.Split(EQUALS);
                        switch (split[0]) {
                            case DISPLAY_WIDTH: {
                                displayWidth = Convert.ToInt32(split[1]);
                            } break;
                            case DISPLAY_HEIGHT: {
                                displayHeight = Convert.ToInt32(split[1]);
                            } break;
                            case FULLSCREEN: {
                                fullScreen = Convert.ToInt32(split[1]);
                            } break;
                        }
                    }
                    catch {
                    }
                }
            }
        }

        public static void Write() {
            List<string> toWrite = new List<string>();
            toWrite.Add(DISPLAY_WIDTH + EQUALS + displayWidth.ToString());
            toWrite.Add(DISPLAY_HEIGHT + EQUALS + displayHeight.ToString());
            toWrite.Add(FULLSCREEN + EQUALS + fullScreen.ToString());
            // Rewrites the whole file with all three keys, for example display_width=1280,
            // replacing any other lines it held.
            File.WriteAllLines("./config/config.ini",toWrite.ToArray());
        }
    }
}
