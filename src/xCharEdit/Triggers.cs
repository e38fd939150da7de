/*
 * Names the character triggers and gives each an index constant. names is indexed by those
 * constants, so names[TRIGGER_SPRAY] is "Spray". New triggers must be added in the same position
 * in both places.
 */
namespace xCharEdit {
    public class Triggers {
        public static string[] names = new string[] {
            "Step",
            "Slam Main",
            "Slam Bit",
            "Drips",
            "Bust",
            "Bump",
            "Kick",
            "Spray",
            "Headsplosion"
        };

        public const int TRIGGER_STEP = 0;
        public const int TRIGGER_SLAM_MAIN = 1;
        public const int TRIGGER_SLAM_BIT = 2;
        public const int TRIGGER_DRIPS = 3;
        public const int TRIGGER_DROP_BUST = 4;
        public const int TRIGGER_BUMP = 5;
        public const int TRIGGER_KICK = 6;
        public const int TRIGGER_SPRAY = 7;
        public const int TRIGGER_HEAD_SPLOSION = 8;
    }
}
