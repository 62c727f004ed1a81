/*
 * Handles the choice of a map piece. It reads the current level from the Dialogue System Lua
 * variable CurLevelName and closes the map without travelling when the piece's level group is the
 * current one. Otherwise it picks a gate location in the chosen group and publishes a scene
 * transition from the current level scene to that gate's scene.
 */
using System;
using MEC;
using WelraviaEnums;
using Welravia;
using UnityEngine;
using PixelCrushers;
using PixelCrushers.DialogueSystem;

namespace Welravia
{
	public class MapPieceController : MapPieceControllerBase
	{
		public override void SelectMapPiece(MapPieceViewModel mapPiece)
		{
            Debug.Log("[SelectMapPiece] " + mapPiece.LevelGroup);
            base.SelectMapPiece(mapPiece);

            // LevelGroup.None is rejected before any Lua lookup.
            if (mapPiece.LevelGroup == LevelGroup.None)
            {
                Debug.LogError("Should change levelgroup to other except none type");
                return;
            }

            string curLevelName = DialogueLua.GetVariable("CurLevelName").AsString;
            string nextLevelName = null;
            string curLevelGroup = DialogueLua.GetLocationField(curLevelName, "LevelGroup").AsString;

            // The comparison uses the enum member name, so the location's LevelGroup field must
            // hold exactly that name.
            if (string.Equals(curLevelGroup, mapPiece.LevelGroup.ToString()))
            {
                Debug.Log("selected same levelgroup");
                Publish(new CloseMapUICommand() { });
                return;
            }

            if (mapPiece.LevelGroup == LevelGroup.None)
            {
                Debug.LogError("Should not ouccr!!. mapPiece.LevelGroup is LevelGroup.None.Please make sure the settings in the inspector window are correct");
                return;
            }

            // Candidate gates are master-database locations whose LevelGroup field equals the
            // chosen group name and whose IsGate field is true.
            var availableLocationList = DialogueManager.MasterDatabase.locations.FindAll(location => string.Equals(mapPiece.LevelGroup.ToString(), location.LookupValue("LevelGroup")) && location.LookupBool("IsGate"));
            Debug.Log("available location count : " + availableLocationList.Count);
            //여기서도 Gate가 1개일 경우에는 SceneLoadCondition 체크하지 않음
            if (availableLocationList.Count == 1)
            {
                nextLevelName = availableLocationList[0].Name;
            }
            else
            {
                // With several gates, the first one whose SceneLoadCondition Lua expression is
                // true wins, so database order settles ties. With zero gates the loop does nothing
                // and nextLevelName stays null.
                for (int i = 0; i < availableLocationList.Count; i++)
                {
                    //check condition
                    string condition = DialogueLua.GetLocationField(availableLocationList[i].Name, "SceneLoadCondition").AsString;

                    if (Lua.IsTrue(condition))
                    {
                        nextLevelName = availableLocationList[i].Name;
                        break;
                    }
                }
            }

            Debug.Log("NextLevelName : " + nextLevelName);

            // Reached when no gate exists or none passes its condition; the map stays open in that
            // case.
            if (string.IsNullOrEmpty(nextLevelName))
            {
                Debug.LogError("No gate location found for levelgroup " + mapPiece.LevelGroup);
                return;
            }

            // The map is closed before the transition command is published.
            Publish(new CloseMapUICommand() { });

            // Scene names are the location names with Level_ in front. For example, current
            // 'Harbor' and gate 'Market' give 'Level_Harbor' to unload and 'Level_Market' to load.
            string unloadSceneName = "Level_" + curLevelName;
            string loadSceneName = "Level_" + nextLevelName;

            SceneTransitionCommand transitionCmd = new SceneTransitionCommand()
            {
                UnloadSceneName = unloadSceneName,
                LoadSceneName = loadSceneName,
                LoadingType = LoadingType.Hint,
                IsFadeOut = true,
                SceneSettings = new LevelSceneSettings
                {
                    prevSceneName = unloadSceneName,
                    nextSceneName = loadSceneName
                }
            };

            Publish(transitionCmd);
		}

		#region BASE_METHODS

	    #endregion
	}
}
