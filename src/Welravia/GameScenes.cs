/*
 * The uFrame scene roots of the level scenes ("Level_<level>"), the chapter title scene and the
 * loading scene, with the settings that a LoadSceneCommand hands to each.
 */
using uFrame.Kernel;
using UnityEngine;

namespace Welravia
{
    public class LevelScene : Scene
    {
        /// <summary>The level's field (characters, items, positions...), which the level manager activates.</summary>
        public GameObject levelField;

        /// <summary>The scene name, such as Level_BoltonStreet.</summary>
        public string sceneName
        {
            get { return Name; }
        }

        /// <summary>The level name: the scene name without its "Level_" prefix, such as BoltonStreet.</summary>
        public string levelName
        {
            get { return Name != null && Name.StartsWith("Level_") ? Name.Substring("Level_".Length) : Name; }
        }

        public LevelSceneSettings Settings
        {
            get { return _SettingsObject as LevelSceneSettings; }
            set { _SettingsObject = value; }
        }
    }

    public class LevelSceneSettings : ISceneSettings
    {
        /// <summary>The scene the player comes from ("MainMenuScene", a level scene...).</summary>
        public string prevSceneName;
        public string nextSceneName;
        /// <summary>The character to play in this level; None keeps the current one.</summary>
        public FellowName playerCharacterType;
        /// <summary>Where to place the player: a named position, else a position, else the entrance from prevSceneName.</summary>
        public string playerPosName;
        public Vector3 playerPos;
        /// <summary>A free-form parameter; "DEBUG" allows a level without a matching entrance.</summary>
        public string sceneParameter;
    }

    public class ChapterScene : Scene
    {
        public ChapterSceneSettings Settings
        {
            get { return _SettingsObject as ChapterSceneSettings; }
            set { _SettingsObject = value; }
        }
    }

    public class ChapterSceneSettings : ISceneSettings
    {
        /// <summary>The Game_ChapterDirection key of the chapter whose title is shown.</summary>
        public string gdeChapterDirectionKey;
    }

    public class LoadingScene : Scene
    {
        public LoadingSceneSettings Settings
        {
            get { return _SettingsObject as LoadingSceneSettings; }
            set { _SettingsObject = value; }
        }
    }

    public class LoadingSceneSettings : ISceneSettings
    {
        public string prevSceneName;
        public string nextSceneName;
        public LoadingType loadingType;
        /// <summary>The settings that the next scene is loaded with.</summary>
        public ISceneSettings sceneSettings;
    }
}
