/*
 * Configures portal view models from the dialogue database and builds each inner portal's list of
 * destination levels. Setup reads type, status and unlock flag from the actor named like the
 * portal, decides map or inner by the name, and for inner portals sends SetupNextLevel, which
 * parses destinations out of the portal's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welravia;
using PixelCrushers.DialogueSystem;
using uFrame.IOC;
using UnityEngine;

namespace Welravia {
    public class BasePortalController : BasePortalControllerBase {
        [Inject("GameManager")]
        public GameManagerViewModel GameManager { get; set; }

        /// <summary>
        /// Setup portal.
        /// </summary>
        /// <param name="baseObject"></param>
        /// <param name="go"></param>
        public override void SetupObject(BaseObjectViewModel baseObject, GameObject go) {
            base.SetupObject(baseObject, go);
            Debug.Log("SetupObject", go);
            var basePortal = baseObject as BasePortalViewModel;
            Actor actor = DialogueManager.MasterDatabase.GetActor(basePortal.Name);
            basePortal.ObjectType = DialogueLua.GetActorField(basePortal.Name, "ObjectType").AsString
                .ConvertStringToEnum<ObjectType>();
            basePortal.ObjectStatus = DialogueLua.GetActorField(basePortal.Name, "Status").AsString
                .ConvertStringToEnum<ObjectStatus>();
            basePortal.IsUnlocked = DialogueLua.GetActorField(basePortal.Name, "IsUnlocked").AsBool;
            // Any Name containing "Map" makes a map portal; every other name makes an inner
            // portal.
            basePortal.Type = baseObject.Name.Contains("Map") ? PortalType.Map : PortalType.Inner;
            if (basePortal.Type == PortalType.Inner) {
                // Goes through the model's signal, which BasePortalControllerBase routes to
                // SetupNextLevel below.
                basePortal.ExecuteSetupNextLevel();
            }
            GameManager.PortalCollection.Add(go);
        }

        /// <summary>
        /// Set portal nextlevel info.
        /// </summary>
        /// <param name="basePortal"></param>
        public override void SetupNextLevel(BasePortalViewModel basePortal) {
            base.SetupNextLevel(basePortal);
            Debug.Log("SetupNextLevel");
            // For "Trigger_Portal_Town_Forest" the parts are Trigger, Portal, Town and Forest;
            // dropping the first two leaves Town and Forest. The name needs at least two parts,
            // and each remaining part must exactly match a database location name.
            string[] strs = basePortal.Name.Split('_');
            var defaultNextLevelListCount = 2;

            List<string> nextLevelList = new List<string>(strs);
            //Remove 'Trigger_Portal' to remaint  nextlevel info. Such as 'Map_01_Background_Powerhome';
            nextLevelList.RemoveRange(0, defaultNextLevelListCount);

            for (int i = 0; i < nextLevelList.Count; i++) {
                LevelInfo level = new LevelInfo();
                level.LevelName = DialogueManager.MasterDatabase.locations
                    .Find(location => string.Equals(location.Name, nextLevelList[i])).Name;
                level.LevelGroup = DialogueLua.GetLocationField(level.LevelName, "LevelGroup").AsString;
                Debug.LogFormat("Add nextLevel to list. LevelName : {0}, LevelGroup : {1}", level.LevelName, level.LevelGroup);
                // Levels are appended, so each call adds its destinations to whatever the
                // collection already holds.
                basePortal.NextLevelCollections.Add(level);
            }
        }
    }
}
