namespace ProjectFight.character {
    /// <summary>
    /// Every voice hook is empty, so the script voice commands currently have no effect.
    /// </summary>
    public class CharVox {
        private Character c;

        public CharVox(Character c) {
            this.c = c;
        }

        /// <summary>
        /// called when NORMAL SELF talk is a attack
        /// </summary>
        internal void Jab() {
        }
        /// <summary>
        /// called when NORMAL SELF talk is a attack
        /// </summary>
        internal void Fierce() {
        }
        /// <summary>
        /// called when NORMAL SELF talk is played getting hit
        /// </summary>
        internal void Hit() {
        }
        /// <summary>
        /// called when NORMAL SELF talk is played getting hit
        /// </summary>
        internal void Die() {
        }
        /// <summary>
        /// called when NORMAL SELF talk is played getting hit
        /// </summary>
        internal void Scream() {
        }
        /// <summary>
        /// laugh
        /// </summary>
        internal void Laugh() {
        }
        /// <summary>
        /// growl
        /// </summary>
        internal void Growl() {
        }
    }
}
