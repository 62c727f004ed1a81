/*
 * Adds nothing to its base type, and its constructor takes no arguments.
 */
namespace Welravia {
    public class TutorialInfo : TutorialInfoBase {
        public TutorialInfo() { }
    }
}
