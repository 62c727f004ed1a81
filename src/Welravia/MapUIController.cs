/*
 * Refreshes every map piece on the map UI. Each piece's unlocked flag comes from the IsUnlocked
 * field of the Dialogue System location named LevelGroup_ plus the piece's group name.
 * IsPlayerHere is true only for pieces whose group name matches the LevelGroup field of the
 * current level's location.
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
		public class MapUIController : MapUIControllerBase
		{
			public override void SetupMapPiece(MapUIViewModel mapUI)
			{
				base.SetupMapPiece(mapUI);
                Debug.Log("[SetupMapPiece]");
                string curLevelName = DialogueLua.GetVariable("CurLevelName").AsString;
                string curLevelGroup = DialogueLua.GetLocationField(curLevelName, "LevelGroup").AsString;
                Debug.LogFormat("curLevelName : {0}, curLevelGroup : {1}", curLevelName, curLevelGroup);

                for(int i = 0; i < mapUI.MapPieceCollection.Count; i++)
                {
                    // For example, a piece in group Docks reads the location LevelGroup_Docks.
                    mapUI.MapPieceCollection[i].IsUnlocked = DialogueLua.GetLocationField("LevelGroup_" + mapUI.MapPieceCollection[i].LevelGroup.ToString(), "IsUnlocked").AsBool;
                    Debug.LogFormat("LevelGroup : {0}, IsUnlocked : {1}", mapUI.MapPieceCollection[i].LevelGroup.ToString(), mapUI.MapPieceCollection[i].IsUnlocked);
                    // Both flags are assigned for every piece, so values left from an earlier call
                    // are overwritten.
                    if(string.Equals(mapUI.MapPieceCollection[i].LevelGroup.ToString(), curLevelGroup))
                    {
                        mapUI.MapPieceCollection[i].IsPlayerHere = true;
                    }
                    else
                    {
                        mapUI.MapPieceCollection[i].IsPlayerHere = false;
                    }
                }
            }

			#region BASE_METHODS

		    #endregion
		}
}
