/*
 * Watches a portal's 2D trigger and sends the player to another level once they come close enough.
 * Entering the trigger arms the portal only while the game status is Normal. While the collider
 * stays inside, the portal fires once, when the collider's parent is within the operating distance
 * of the portal view. Inner portals choose a level from BasePortal.NextLevelCollections and
 * publish a SceneTransitionCommand that swaps out the current LevelScene. Other portal types go to
 * TransitionLevelForOuterLevel.
 */
using System;
using UnityEngine;
using uFrame.MVVM;
using uFrame.MVVM.ViewModels;
using GameDataEditor;
using PixelCrushers.DialogueSystem;

namespace Welravia
{
    public class BasePortalTriggerBoxVC : BasePortalTriggerBoxVCBase
    {
        private const string STORY_BUYING_CHECK_PORTAL = "Portal_YellowBrickRoadAdventure_TheEmeraldCity";

        private BasePortalView _basePortalView;
        /// <summary>
        /// A parent at offset (0.3, 0.4) from the portal is 0.5 away, which is below this value, so
        /// the portal fires.
        /// </summary>
        private const float _operatingDistance = 0.6f;
        private bool _eventCondition;
        private bool _canShowTriggerIcon;
        /// <summary>
        /// True when the portal has already fired or was entered outside Normal status. It blocks
        /// OnTriggerStay2D until the next entry in Normal status.
        /// </summary>
        private bool _isPortalUsed;

        public BasePortalView BasePortalView
        {
            get
            {
                // The parent lookup is cached once found. While it is still null, each access
                // retries it.
                if (_basePortalView == null)
                {
                    _basePortalView = transform.GetComponentInParent<BasePortalView>();
                }

                return _basePortalView;
            }
        }

        public override void Awake()
        {
            base.Awake();
            View = transform.GetComponentInParent<BasePortalView>();

            if(View == null)
            {
                Debug.LogError("Could not find OZTeleportView in parent");
            }
        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            Debug.Log("OnTriggerEnter2D : " + col.name);

            if (MMTools.GameManager.GameStatus == GameStatus.Normal)
            {
                _isPortalUsed = false;
            }
            else
            {
                _isPortalUsed = true;
            }

            Debug.LogFormat("{0} isPortalUsed : {1}, IsUnlocked : {2}", BasePortal.Name, _isPortalUsed, BasePortal.IsUnlocked);
        }

        private void OnTriggerStay2D(Collider2D col)
        {
            if (_isPortalUsed == false && BasePortal.IsUnlocked)
            {
                // The collider's parent is measured, not the collider itself, so the collider
                // needs a parent transform.
                var distance = Vector2.Distance(col.transform.parent.position, BasePortalView.transform.position);
                if (distance < _operatingDistance)
                {
                    if (BasePortal.Type == PortalType.Inner)
                    {
                        GoToNextLevel();
                    }
                    else
                    {
                        TransitionLevelForOuterLevel();
                    }

                    // This is set even when GoToNextLevel finds no level, so the portal does not
                    // retry on every physics step while the collider stays.
                    _isPortalUsed = true;
                }
            }
        }

        private void GoToNextLevel()
        {
            Debug.Log("[GoToNextLevel]");

            var nextLevelName = GetNextLevel();
            Debug.Log("nextLevelName : " + nextLevelName);
            if (string.IsNullOrEmpty(nextLevelName))
            {
                Debug.LogError("nextscene is null, should check nextscene");
                return;
            }

            TransitionLevelForInnerPortal(nextLevelName);
        }

        private void TransitionLevelForInnerPortal(string nextLevelName)
        {
            Debug.Log("[TransitionLevelForInnerPortal] " + nextLevelName);

            // A LevelScene must be loaded. Its sceneName is both unloaded and passed on as
            // prevSceneName.
            string currentLevelSceneName = FindObjectOfType<LevelScene>().sceneName;
            // Level names become scene names by prefix, so a level named Forest loads the scene
            // Level_Forest.
            string nextLevelSceneName = "Level_" + nextLevelName;

            BasePortalView.Publish(new SceneTransitionCommand()
            {
                UnloadSceneName = currentLevelSceneName,
                LoadSceneName = nextLevelSceneName,
                LoadingType = LoadingType.BlackScreen,
                IsFadeOut = true,
                SceneSettings = new LevelSceneSettings()
                {
                    prevSceneName = currentLevelSceneName
                }
            });
        }

        private string GetNextLevel()
        {
            Debug.Log("[GetNextLevel]");

            string nextLevel = null;
            Debug.Log("nextLevelCollections Count : " + BasePortal.NextLevelCollections.Count);
            // A single entry is taken without checking its condition. With several entries, the
            // first whose SceneLoadCondition Location field evaluates true in Dialogue System Lua
            // wins. If none match, or the collection is empty, the result is null and
            // GoToNextLevel skips the transition.
            if (BasePortal.NextLevelCollections.Count == 1)
            {
                Debug.LogFormat("LevelName : {0}, LevelGroup : {1}", BasePortal.NextLevelCollections[0].LevelName, BasePortal.NextLevelCollections[0].LevelGroup);
                nextLevel = BasePortal.NextLevelCollections[0].LevelName;
            }
            else
            {
                for (int i = 0; i < BasePortal.NextLevelCollections.Count; i++)
                {
                    Debug.Log("levelName : " + BasePortal.NextLevelCollections[i].LevelName);
                    string sceneLoadCondition = DialogueLua.GetLocationField(BasePortal.NextLevelCollections[i].LevelName, "SceneLoadCondition").AsString;
                    Debug.Log("sceneLoadCondition : " + sceneLoadCondition);
                    if (Lua.IsTrue(sceneLoadCondition))
                    {
                        nextLevel = BasePortal.NextLevelCollections[i].LevelName;
                        break;
                    }
                }
            }

            return nextLevel;
        }

        private void ShowPortalPopupForOuterPortal()
        {
            Debug.Log("[ShowPopupPortalForOuterPortal]");
        }

        private void TransitionLevelForOuterLevel()
        {
            Debug.Log("[TransitionOuterLevel]");
        }
    }
}
