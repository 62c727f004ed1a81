/*
 * Moves the main camera's focus to a named scene object and holds the sequence until the move
 * finishes. Start checks for a CameraMoveController and finds the target from an enum-named type
 * and a name. It then passes the target's x and y with a fade time and a speed. WaitFxEnd polls
 * focusMoveEnd each frame and calls Stop.
 */
using System.Collections;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{

    public class SequencerCommandCameraMove : SequencerCommand
    {
        private CameraMoveController _cameraMoveCtrl;

        public SequencerCommandCameraMove( )
        {
        }

        public void Start( )
        {
            Debug.Log( "CameraMove" );
            this._cameraMoveCtrl = Camera.main.GetComponent<CameraMoveController>( );
            if ( this._cameraMoveCtrl == null )
            {
                Debug.LogError( "can't find camera move component" );
                Stop( );
                return;
            }

            Welravia.ObjectType type = MMTools.ConvertStringToEnum<Welravia.ObjectType>( GetParameter( 0 ) );
            string targetName = GetParameter( 1 );
            // An unknown name gives null here, which logs an error and ends the command without
            // moving the camera.
            GameObject targetObject = MMTools.GetObject( type, targetName );
            if ( targetObject == null )
            {
                Debug.LogError( "can't find target object" );
                Stop( );
                return;
            }


            // Parameters 2 and 3 are optional and fall back to 0 when missing.
            float fadeInOutTime = GetParameterAsFloat( 2, 0.0f );
            float speed = GetParameterAsFloat( 3, 0.0f );
            Vector3 targetPos = targetObject.transform.position;
            _cameraMoveCtrl.CameraFocusMove( targetPos.x, targetPos.y, fadeInOutTime, speed );

            StartCoroutine( WaitFxEnd( ) );
        }

        IEnumerator WaitFxEnd( )
        {
            while ( !_cameraMoveCtrl.focusMoveEnd )
            {
                yield return null;
            }
            Debug.Log( "CameraMove End" );
            Stop( );
        }
    }
}
