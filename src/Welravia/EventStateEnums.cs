/*
 * The State values of the kernel's phase events. Events carry them as their integer value in JSON,
 * so members keep their order.
 */
namespace Welravia
{
    public enum ConversationEventState { Start, Cancel, PreEnd, End, PostEnd }

    public enum CrownEventState { AchieveGoal, GetReward, TimeOut, End }

    public enum IAPQuestEventState { Start, Start_Success, Cancel, End }

    public enum InGameStartReadyEventState { Start, End }

    public enum LevelEndReadyEventState { Start, End }

    public enum LevelSceneSetupEventState { SetupStart, Instantiating, Instantiated, SetupEnd }

    public enum LevelStartReadyEventState { Start, End }

    public enum LoadAllDataEventState { Ready, Completed }

    public enum LoadGameDataEventState { Ready, Completed }

    public enum PromotionEventState { Purchase, TimeOut, End }

    public enum ResetAllDataEventState { Ready, Completed }

    public enum ResetGDEDataEventState { Ready, Completed }

    public enum ResetGameDataEventState { Ready, Completed }

    public enum SaveAllDataEventState { Ready, Completed }

    public enum SaveGameDataEventState { Ready, Completed }

    public enum SceneSetupEventState { End }
}
