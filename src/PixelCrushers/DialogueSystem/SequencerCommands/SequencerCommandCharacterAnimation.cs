/*
 * Plays a named animation on a character through its CharacterAutoAction, optionally repeated, and
 * then either waits for it or ends at once. Start parses the parameters, finds the character and
 * starts the clip. WaitAnimEnd then polls animEnd each frame.
 */
using System.Collections;
using UnityEngine;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{

    public class SequencerCommandCharacterAnimation : SequencerCommand
    {
        /// <summary>
        /// Kept as a field so the end log in WaitAnimEnd can name the character.
        /// </summary>
        string _characterName;

        public SequencerCommandCharacterAnimation( )
        {
        }

        public void Start( )
        {
            Debug.Log( "CharacterAnimation" );
            _characterName = GetParameter( 0 );
            string clipName = GetParameter( 1 );
            int numOfAnimationPlay = 1;
            bool canSkip = false;
            // With four or more parameters, index 2 is the play count and index 3 is the skip
            // flag. With exactly three, index 2 is read as the skip flag if it is a boolean
            // string, and as the count otherwise. With two or fewer, both defaults stay. For
            // example, "Hero, Attack, 2" plays twice and waits, while "Hero, Attack, true" plays
            // once and ends the command immediately.
            if ( Parameters.Length > 3 )
            {
                numOfAnimationPlay = GetParameterAsInt( 2, 1 );
                canSkip = GetParameterAsBool( 3, false );
            }
            else if ( Parameters.Length == 3 )
            {
                if ( MMTools.IsStringBoolean( GetParameter( 2 ) ) )
                {
                    canSkip = GetParameterAsBool( 2, false );
                }
                else
                {
                    numOfAnimationPlay = GetParameterAsInt( 2, 1 );
                }
            }
            Debug.LogFormat( "CharacterName : {0}, animName : {1}, numOfAnimationPlay : {2}, canSkip : {3}", 
                _characterName, clipName, numOfAnimationPlay, canSkip );

            // The exact, case-sensitive name "Player" is replaced by the Player actor's
            // CharacterType field, and the lookup below uses that value.
            if ( string.Equals( _characterName, "Player" ) == true )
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
                    charAutoAction.PlayAnimation( clipName, numOfAnimationPlay, false );

                    if ( canSkip == true )
                    {
                        Debug.Log( "CharacterAnimation End : " + _characterName );
                        Stop( );
                    }
                    else
                    {
                        StartCoroutine( WaitAnimEnd( charAutoAction ) );
                    }
                }
            }
        }

        IEnumerator WaitAnimEnd( CharacterAutoAction anim )
        {
            while ( !anim.animEnd )
            {
                yield return null;
            }
            Debug.Log( "CharacterAnimation End : " + _characterName );
            Stop( );
        }
    }
}
