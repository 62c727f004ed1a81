/*
 * Sets which clip a character's CharacterAutoAction plays while walking and ends the command in
 * the same call. Start maps the exact name "Player" to the Player actor's CharacterType field from
 * Lua, then finds the character. If the character or its component is missing, an error is logged
 * and the command stops with nothing set.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandCharacterWalkAnimation : SequencerCommand
    {
        string _characterName;

        public SequencerCommandCharacterWalkAnimation( )
        {
        }

        public void Start( )
        {
            Debug.Log( "CharacterWalkAnimation" );
            _characterName = GetParameter( 0 );
            string clipName = GetParameter( 1 );
            // Read only for the log line; no branch uses it.
            string canSkip = GetParameter( 2 );
            Debug.LogFormat( "CharacterName : {0}, clipName : {1}, canSkip : {2}", _characterName, clipName, canSkip );

            if(string.Equals(_characterName,"Player") == true)
            {
                _characterName = DialogueLua.GetActorField( "Player", "CharacterType" ).AsString;
                Debug.Log( "real characterName : " + _characterName );
            }

            GameObject character = MMTools.GetObject( Welravia.ObjectType.Character, _characterName );
            if ( character == null )
            {
                Debug.LogError( "character not exist : " + _characterName );
                Stop( );
            }
            else
            {
                CharacterAutoAction charAutoAction = character.GetComponentInChildren<CharacterAutoAction>( );
                if ( charAutoAction == null )
                {
                    Debug.LogError( "no BoneAnimation component : " + character );
                    Stop( );
                }
                else
                {
                    // Stop follows at once, and nothing here waits on the walk animation.
                    charAutoAction.SetWalkAnimation( clipName );
                    Stop( );
                }
            }
        }
    }
}
