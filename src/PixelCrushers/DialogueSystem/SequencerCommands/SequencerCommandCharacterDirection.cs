/*
 * Turns a character to face one of eight directions, given by an index from 0 to 7, and ends the
 * command in the same call. The index is checked first, then the character and its
 * CharacterAutoAction are found, and any failure logs an error and stops. The facing is set by
 * passing SetDirectionTo a point offset from the character in the chosen direction.
 */
using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{

    public class SequencerCommandCharacterDirection : SequencerCommand
    {

        public SequencerCommandCharacterDirection( )
        {

        }

        public void Start( )
        {
            Debug.Log( "[CharacterDirection]" );
            string characterName = GetParameter( 0 );
            int directionIndex = GetParameterAsInt( 1 );
            Debug.LogFormat( "characterName : {0}, directionIndex : {1}", characterName, directionIndex );

            // Rejecting out-of-range indices here keeps the switch from matching nothing.
            // Otherwise directionTarget would stay at zero and the target point would be the
            // character's own position.
            if ( directionIndex > 7 || directionIndex < 0 )
            {
                Debug.LogError( "wrong direction input : " + directionIndex );
                Debug.Log( "CharacterDirection End" );
                Stop( );
            }
            else
            {
                GameObject character = MMTools.GetObject( Welravia.ObjectType.Character, characterName );
                if ( character == null )
                {
                    Debug.LogError( "character not exist : " + characterName );
                    Debug.Log( "CharacterDirection End" );
                    Stop();
                }
                else
                {
                    CharacterAutoAction charAction = character.GetComponentInChildren<CharacterAutoAction>( );
                    if ( charAction == null )
                    {
                        Debug.LogError( "no CharacterAutoAction component : " + characterName );
                        Debug.Log( "CharacterDirection End" );
                        Stop();
                    }
                    else
                    {
                        Vector2 directionTarget = Vector2.zero;
                        // The indices run down, down-left, left, up-left, up, up-right, right,
                        // down-right, so each step turns 45 degrees. Diagonals are the sum of two
                        // unit vectors and are not normalized; for example, index 3 gives (-1, 1).
                        switch ( directionIndex )
                        {
                            case 0:
                                directionTarget = Vector2.down;
                                break;
                            case 1:
                                directionTarget = Vector2.down + Vector2.left;
                                break;
                            case 2:
                                directionTarget = Vector2.left;
                                break;
                            case 3:
                                directionTarget = Vector2.left + Vector2.up;
                                break;
                            case 4:
                                directionTarget = Vector2.up;
                                break;
                            case 5:
                                directionTarget = Vector2.up + Vector2.right;
                                break;
                            case 6:
                                directionTarget = Vector2.right;
                                break;
                            case 7:
                                directionTarget = Vector2.right + Vector2.down;
                                break;
                        }
                        // Casting to Vector3 sets z to 0. So a character at (4, 2, 0) with index 3
                        // is pointed at (3, 3, 0).
                        charAction.SetDirectionTo( character.transform.position + ( Vector3 )directionTarget );
                        Debug.Log( "CharacterDirection End" );
                        Stop();
                    }
                }
            }
        }
    }
}
