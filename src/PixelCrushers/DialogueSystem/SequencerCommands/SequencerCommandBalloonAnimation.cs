/*
 * Plays one named bone-animation clip on a character found by name, and holds the dialogue
 * sequence until that clip stops playing. Start finds the character, its BoneAnimation and any
 * CharacterAutoAction, then starts the clip. Update polls the clip each frame and calls Stop once
 * it is no longer playing.
 */
using UnityEngine;
using SmoothMoves;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandBalloonAnimation : SequencerCommand
    {
        /// <summary>
        /// Set only when Start finds the component. It stays null on every failure path, and then
        /// Update does nothing.
        /// </summary>
        BoneAnimation anim;
        string clipName;

        public SequencerCommandBalloonAnimation( )
        {
        }

        public void Start( )
        {
            string characterName = GetParameter( 0 );
            clipName = GetParameter( 1 );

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
                    CharacterAutoAction autoAction = character.GetComponentInChildren<CharacterAutoAction>();
                    if(autoAction != null)
                    {
                        // Disabling this Behaviour stops its Unity per-frame callbacks, and
                        // nothing here turns it back on.
                        autoAction.enabled = false;
                    }
                    anim.Stop();
                    anim.Play( clipName );
                }
            }
        }

        public void Update( )
        {
            if ( anim == null ) return;
            if ( anim.IsPlaying( clipName ) == false )
            {
                Debug.Log( "PlayAnimation End" );
                Stop( );
            }
        }
    }
}
