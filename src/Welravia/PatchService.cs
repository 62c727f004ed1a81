/*
 * Waits for game data to finish loading, logs the saved user version, then applies PatchTo1004
 * whatever that version is. The patch overwrites one portal actor's unlock condition in the
 * Dialogue System's Lua data.
 */
using UnityEngine;
using uFrame.Kernel;
using UniRx;
using System;
using GameDataEditor;
using PixelCrushers.DialogueSystem;

namespace Welravia {
    public class PatchService : PatchServiceBase {
        public override void Setup () {
            base.Setup ();

            // Only the Completed state of LoadGameDataEvent triggers the patch, and the
            // subscription is disposed together with the service.
            this.OnEvent<LoadGameDataEvent> ()
                .Where (a => a.State == LoadGameDataEventState.Completed)
                .Subscribe (_ => OnLoadGameDataCompleted ())
                .DisposeWith (this);
        }

        void OnLoadGameDataCompleted () {
            string version = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEUser_InfoData> (GDEItemKeys.User_Info_User).version;
            Debug.LogFormat ("version : {0}", version);

            PatchTo1004 ();
        }

        /// <summary>
        /// The stored value is a Lua expression: the portal unlocks when, in any one of four
        /// quests, the named earlier entry is done and the named later entry is still unassigned.
        /// </summary>
        void PatchTo1004 () {
            Debug.Log ("PatchTo1004");

            // ch1q8 BoltonStreet
            DialogueLua.SetActorField ("Portal_BoltonStreet_JekyllsMansion", "PortalUnlockCondition",
                "(IsEventEntryDone(\"Quest_5\",1) and IsEventEntryUnassigned(\"Quest_5\",2)) or " +
                "(IsEventEntryDone(\"Quest_6\",2) and IsEventEntryUnassigned(\"Quest_6\",3)) or " +
                "(IsEventEntryDone(\"Quest_11\",1) and IsEventEntryUnassigned(\"Quest_11\",3)) or " +
                "(IsEventEntryDone(\"Quest_15\",3) and IsEventEntryUnassigned(\"Quest_15\",4))");
        }
    }
}
