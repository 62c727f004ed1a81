/*
 * Unlocks a gallery illustration by ID, then publishes the AwesomeIllust achievement unlock and
 * saves game data.
 */
using System;
using System.Linq;
using uFrame.MVVM.ViewModels;
using UniRx;

namespace Welravia
{
    public class IllustGalleryUIController : IllustGalleryUIControllerBase
    {
        public override void UnlockIllust(BaseIllustGalleryUIViewModel baseIllustUI, UnlockIllustCommand cmd)
        {
            base.UnlockIllust(baseIllustUI, cmd);

            // An ID with no matching item does nothing at all: no achievement command is sent and
            // nothing is saved.
            var unlockedItem = baseIllustUI.IllustItemCollection.FirstOrDefault (item => string.Equals(item.GDEIllustData.illustID, cmd.IllustID));

            if (unlockedItem != null)
            {
                unlockedItem.GDEIllustData.isUnlocked = true;

                // The command goes out on each successful unlock; the achievement controller
                // ignores repeats for an achievement that is already unlocked.
                UnlockWelraviaAchievementCommand welraviaAchievementCmd = new UnlockWelraviaAchievementCommand ();
                welraviaAchievementCmd.AchievementName = "AwesomeIllust";
                Publish (welraviaAchievementCmd);
                
                GameDataEditor.GDEDataManager.Save ();
            }
        }
    }
}
