/*
 * Behavior Designer condition that compares the Dialogue System "Player" actor's CharacterType
 * field, read once each time the task starts, with the chosen FellowName's enum name. Equal text
 * succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using PixelCrushers.DialogueSystem;
using Welravia;

	[TaskCategory("Welravia")]
	public class IsPlayerCharacterMatch : Conditional
	{
		public FellowName character;

		string curPlayerCharacter;

		public override void OnStart()
		{
			base.OnStart();
			curPlayerCharacter = DialogueLua.GetActorField("Player", "CharacterType").AsString;
		}

		public override TaskStatus OnUpdate()
		{
			if (curPlayerCharacter == character.ToString())
				return TaskStatus.Success;

			return TaskStatus.Failure;
		}
	}
