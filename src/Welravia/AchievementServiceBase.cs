/*
 * Generated base of AchievementService; the service handles no command of its own.
 */
using uFrame.Kernel;

namespace Welravia
{
    public class AchievementServiceBase : SystemServiceMonoBehavior
    {
    }
}
