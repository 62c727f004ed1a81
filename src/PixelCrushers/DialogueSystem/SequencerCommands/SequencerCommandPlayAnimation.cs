/*
 * Plays a named bone-animation clip on a character found by name and holds the sequence until the
 * clip stops. Unlike the balloon command, it does not stop the current animation first and does
 * not disable CharacterAutoAction. Update checks IsPlaying each frame and calls Stop once it
 * returns false.
 */
using UnityEngine;
using SmoothMoves;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandPlayAnimation : SequencerCommand
    {
        BoneAnimation anim;
        string clipName;

        public SequencerCommandPlayAnimation( )
        {
        }

        public void Start( )
        {
            Debug.Log( "[PlayAnimation]" );
            string characterName = GetParameter( 0 );
            clipName = GetParameter( 1 );
            Debug.LogFormat( "CharacterName : {0}, clipName : {1}", characterName, clipName );

            GameObject character = MMTools.GetObject( Welravia.ObjectType.Character, characterName );
            if ( character == null )
            {
                Debug.LogError( "character not exist : " + characterName );
                Stop( );
            }
            else
            {
                anim = character.GetComponentInChildren<BoneAnimation>( );
                if ( anim == null )
                {
                    Debug.LogError( "no BoneAnimation component : " + character );
                    Stop( );
                }
                else
                {
                    anim.Play( clipName );
                }
            }
        }

        public void Update( )
        {
            // anim stays null when the character or its BoneAnimation was missing, and in that
            // case Start has already stopped the command.
            if ( anim == null ) return;
            if ( anim.IsPlaying( clipName ) == false )
            {
                Debug.Log( "PlayAnimation End" );
                Stop( );
            }
        }
    }
}
