namespace xCharEdit.Character {
    public class Animation {
        public string name;
        /// <summary>
        /// Ends with KeyFrame.End, which the loader appends.
        /// </summary>
        public KeyFrame[] keys;

        public KeyFrame GetKeyFrame(int i) {
            return i >= 0 && i < keys.Length ? keys[i] : KeyFrame.End;
        }

        public KeyFrame[] getKeyFrameArray() {
            return keys;
        }
    }
}
