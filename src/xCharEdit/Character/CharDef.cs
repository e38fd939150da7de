using System;
using System.Collections.Generic;
using System.IO;

namespace xCharEdit.Character {
    /// <summary>
    /// Loads a .zsx file: "f" starts the next frame (numbered from 0), followed by its part lines;
    /// "a name" starts an animation, followed by its key lines. Lines starting with # are skipped.
    /// </summary>
    public class CharDef {
        Animation[] animations;
        Frame[] frames;
        static readonly Frame empty = new Frame(new Part[0]);

        public CharDef(string path) {
            var fl = new List<List<Part>>();
            var al = new List<Animation>();
            var kl = new List<List<KeyFrame>>();
            bool inFrame = false;
            foreach (string line in File.ReadAllLines(path)) {
                string[] t = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (t.Length == 0 || t[0][0] == '#') continue;
                if (t[0] == "f") {
                    fl.Add(new List<Part>());
                    inFrame = true;
                } else if (t[0] == "a") {
                    al.Add(new Animation { name = t[1] });
                    kl.Add(new List<KeyFrame>());
                    inFrame = false;
                } else if (inFrame) {
                    fl[fl.Count - 1].Add(new Part(t));
                } else {
                    kl[kl.Count - 1].Add(new KeyFrame(t));
                }
            }
            frames = new Frame[fl.Count];
            for (int i = 0; i < frames.Length; i++) frames[i] = new Frame(fl[i].ToArray());
            for (int i = 0; i < al.Count; i++) {
                kl[i].Add(KeyFrame.End);
                al[i].keys = kl[i].ToArray();
            }
            animations = al.ToArray();
        }

        public Animation GetAnimation(int i) {
            return i >= 0 && i < animations.Length ? animations[i] : null;
        }

        public Animation[] GetAnimationArray() {
            return animations;
        }

        /// <summary>
        /// An index with no frame (such as an end marker's -1) gives an empty frame.
        /// </summary>
        public Frame GetFrame(int i) {
            return i >= 0 && i < frames.Length ? frames[i] : empty;
        }
    }
}
