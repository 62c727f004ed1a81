/*
 * Starts the game from the main menu. A new game starts the story from its beginning: the level of
 * the first quest's first entry, entered at its entrance. Continue resumes at the scene the last
 * save names (LastSavedSceneName); the level manager puts the player at LastSavedPlayerPosition
 * because the move comes from MainMenuScene. With no saved scene, continue starts a new game.
 * Both announce GameStartEvent and leave MainMenuScene through SceneTransitionCommand, which the
 * transition service treats as MenuToGame.
 */
using PixelCrushers.DialogueSystem;

namespace Welravia
{
    public partial class MenuScreenController : MenuScreenControllerBase
    {
        private const string MainMenuSceneName = "MainMenuScene";

        /// <summary>The story's first quest; "Entry_1_Level" names the location where it begins.</summary>
        private const string FirstQuestMainName = "Quest_1";

        public override void SelectNewGame(MenuScreenViewModel menuScreen)
        {
            base.SelectNewGame(menuScreen);
            string firstLevelName = DialogueLua.GetQuestField(FirstQuestMainName, "Entry_1_Level").AsString;
            StartGame("Level_" + firstLevelName);
        }

        public override void SelectContinue(MenuScreenViewModel menuScreen)
        {
            base.SelectContinue(menuScreen);
            string lastSavedSceneName = DialogueLua.GetVariable("LastSavedSceneName").AsString;
            if (MMTools.IsNullOrEmptyOrNil(lastSavedSceneName))
            {
                SelectNewGame(menuScreen);
                return;
            }
            StartGame(lastSavedSceneName);
        }

        private void StartGame(string levelSceneName)
        {
            UnityEngine.Debug.Log("[StartGame] " + levelSceneName);
            MainMenuRoot.IsFirstMainMenuSinceLogin = false;
            Publish(new GameStartEvent());
            Publish(new SceneTransitionCommand
            {
                UnloadSceneName = MainMenuSceneName,
                LoadSceneName = levelSceneName,
                LoadingType = LoadingType.Hint,
                SceneSettings = new LevelSceneSettings() { prevSceneName = MainMenuSceneName }
            });
        }
    }
}
