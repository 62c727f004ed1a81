/*
 * Keeps the character journal's item list in step with unlock records stored on dialogue actors.
 * Initialization sets the four tracked character names and calls Load, which rebuilds one locked
 * item per stored journal record. LoadCharacterJournalGameData then reads each actor's
 * comma-separated CharInfoID field and marks the matching items unlocked.
 * UnlockCharacterJournalItemInfo unlocks a single item, appends its ID to that actor field, and
 * publishes a new-notice command.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using uFrame.MVVM.ViewModels;
using UniRx;
using GameDataEditor;
using PixelCrushers.DialogueSystem;
using TMPro;
using UnityEngine;
using DarkTonic.MasterAudio;

namespace Welravia
{
	public class CharacterJournalController : CharacterJournalControllerBase
	{
		[uFrame.IOC.Inject]
		public CharacterJournalItemController characterJournalItemController;
		
		public override void InitializeCharacterJournal(CharacterJournalViewModel characterJournal)
		{ 
			base.InitializeCharacterJournal (characterJournal);

			// These are the actors whose CharInfoID fields LoadCharacterJournalGameData reads.
			characterJournal.CharacterNames = new List<string>{"Utterson", "Hyde", "Jekyll", "Lanyon"};

			Load (characterJournal);
        }

		public override void UnlockCharacterJournalItemInfo(CharacterJournalViewModel characterJournal, UnlockCharacterJournalItemInfoCommand cmd)
		{ 
			base.UnlockCharacterJournalItemInfo (characterJournal, cmd);

			//"Journal_Utterson_1"
			string[] tempKey = cmd.ItemGDEKey.Split('_');

			//Fellow name + serial number.
			string charInfoId = string.Format("{0}{1}", tempKey[1], tempKey[2]);
			Debug.LogFormat ("Unlock character name and number : {0}", charInfoId);
			// A key such as Journal_Utterson_1 gives the ID Utterson1, which is matched against
			// each item's CharInfoID; the key must have at least three underscore-separated parts,
			// or the indexing above throws.
			var unlockedItem = characterJournal.ItemCollection.FirstOrDefault(item => string.Equals(item.CharInfoID, charInfoId));
			
			if (unlockedItem == null)
			{
				Debug.LogWarning("Can't unlock character journal. Wrong with strings. Check here.");
				return;
			}

			// The item is marked unlocked even when the actor field already holds the ID; the
			// early return below only skips the field write and the notice.
			unlockedItem.IsUnlocked = true;

			// Merge with duplicate test.
			string actorJournalField = DialogueLua.GetActorField(unlockedItem.CharacterName, "CharInfoID").AsString;

			// The field holds a comma-separated list of IDs; an ID already present ends the call
			// without changing the field or publishing a notice.
			if (actorJournalField.Split(',').Contains(charInfoId)) // Already exists.
			{
				return;
			}

			// Appends after a comma, so a field holding Utterson1 becomes Utterson1,Utterson2.
			DialogueLua.SetActorField(unlockedItem.CharacterName, "CharInfoID", string.Format("{0},{1}", actorJournalField, charInfoId));
			// IsVerified is reset to false on the actor whenever a new ID is appended.
			DialogueLua.SetActorField(unlockedItem.CharacterName, "IsVerified", false);
		
			string character = tempKey[1];

            // The name part of the key becomes the current character, but only if it names a
            // FellowName value.
            SetCurrentCharacter(characterJournal, character);

            // Alert new notice.
            Publish(new ShowJournalUINewNoticeCommand () {
            });
        }

		public override void Load(CharacterJournalViewModel characterJournal)
		{
			base.Load (characterJournal);
			Debug.Log ("[Load]");

			List<string> keys;
			GDEDataManager.GetAllDataKeysBySchema(GDESchemaKeys.User_CharacterJournalItem, out keys);
			
			// A null key list returns before clearing, so any existing items stay in place.
			if (keys == null)
			{
				return;
			}
			
			characterJournal.ItemCollection.Clear ();
			
			for (int i = 0; i < keys.Count; i++)
			{
				var dataItem = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEUser_CharacterJournalItemData>(keys [i]);
				
				if(dataItem == null)
				{
					continue;
				}
				
				var newItem = characterJournalItemController.CreateCharacterJournalItem ();
				
				// The character name comes from the first of the four names, in this order, that
				// the record's ID contains; an ID containing none leaves CharacterName unset.
				if (dataItem.charInfoID.Contains("Utterson"))
				{
					newItem.CharacterName = "Utterson";
				} 
				else if (dataItem.charInfoID.Contains("Hyde"))
				{
					newItem.CharacterName = "Hyde";
				}
				else if (dataItem.charInfoID.Contains("Jekyll"))
				{
					newItem.CharacterName = "Jekyll";
				}
				else if (dataItem.charInfoID.Contains("Lanyon"))
				{
					newItem.CharacterName = "Lanyon";
				}
				
				newItem.CharInfoID = dataItem.charInfoID;
				newItem.PortraitKey = dataItem.portraitKey;
				newItem.DescriptionKey = dataItem.descriptionKey;
				// Every item starts locked; unlock state is applied afterwards from the actor
				// fields.
				newItem.IsUnlocked = false;

				characterJournal.ItemCollection.Add(newItem);
			}
		}
		
		public override void LoadCharacterJournalGameData(CharacterJournalViewModel characterJournal)
		{
			base.LoadCharacterJournalGameData (characterJournal);
			
			for (int i = 0; i < characterJournal.CharacterNames.Count; i++)
			{
				// Get current unlocked journal serial code.
				string[] unlockedCharInfoId = DialogueLua.GetActorField(characterJournal.CharacterNames[i], "CharInfoID").AsString.Split(',');

				// A split with one entry or fewer is skipped, so a field holding a single ID with
				// no comma unlocks nothing; IDs appended by UnlockCharacterJournalItemInfo always
				// add a comma.
				if(unlockedCharInfoId.Length <= 1)
				{
					continue;
				}
				
				for(int j = 0; j < unlockedCharInfoId.Length; j += 1)
				{
					// Empty entries, such as the one before a leading comma, are ignored.
					if (String.IsNullOrEmpty(unlockedCharInfoId[j]))
					{
						continue;
					}
					
					Debug.LogFormat("Unlocked CharInfoID : {0}", unlockedCharInfoId[j]);
					var unlockedItem = characterJournal.ItemCollection.FirstOrDefault(a => string.Equals(unlockedCharInfoId[j], a.CharInfoID));
				
					if(unlockedItem == null)
					{
						Debug.LogWarning("NO item be found. Wrong with game data. Check Journal_charName in Actor.");
					}
					else
					{
						unlockedItem.IsUnlocked = true;
					}
				}
			}
		}
		
		void SetCurrentCharacter(CharacterJournalViewModel characterJournal, string charName)
		{
			// Names that are not defined FellowName members leave CurrentCharacter unchanged.
			if (!String.IsNullOrEmpty(charName) && Enum.IsDefined(typeof(FellowName), charName))
			{
				characterJournal.CurrentCharacter = MMTools.ConvertStringToEnum<FellowName>(charName);
			}
		}
    }
}
