/*
 * Level descriptor whose name constructor fills both groups from that location's "LevelGroup" and
 * "WorldGroup" fields in the dialogue database.
 */
using Welravia;
using PixelCrushers.DialogueSystem;

namespace Welravia {
    public class LevelInfo : LevelInfoBase {
        public LevelInfo() { }

        public LevelInfo(string levelName) {
            LevelName = levelName;
            LevelGroup = DialogueLua.GetLocationField(LevelName, "LevelGroup").AsString;
            WorldGroup = DialogueLua.GetLocationField(LevelName, "WorldGroup").AsString;
        }
    }
}
