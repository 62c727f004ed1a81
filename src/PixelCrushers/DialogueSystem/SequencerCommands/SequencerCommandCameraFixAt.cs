/*
 * Moves the main camera to a named scene object and fixes it there, holding the sequence until
 * CameraMoveController reports the move done. The parameters are the object type as an enum name,
 * the object name, and a speed that falls back to 0. A missing controller or target logs an error
 * and ends the command without moving the camera.
 */
using System.Collections;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{

    public class SequencerCommandCameraFixAt : SequencerCommand
    {
        private CameraMoveController _camMover;

        public SequencerCommandCameraFixAt( )
        {
        }

        public void Start( )
        {
            Debug.Log( "CameraFixAt" );
            this._camMover = Camera.main.GetComponent<CameraMoveController>( );
            if ( this._camMover == null )
            {
                Debug.LogError( "can't find camera move component" );
                Stop( );
                return;
            }

            Welravia.ObjectType type = MMTools.ConvertStringToEnum<Welravia.ObjectType>( GetParameter( 0 ) );
            string targetName = GetParameter( 1 );
            GameObject targetObject = MMTools.GetObject( type, targetName );
            if ( targetObject == null )
            {
                Debug.LogError( "can't find target object" );
                Stop( );
                return;
            }

            float speed = GetParameterAsFloat( 2, 0.0f );
            Vector3 targetPos = targetObject.transform.position;
            // Only the target's x and y are passed, and its z is dropped.
            _camMover.CameraFix( targetPos.x, targetPos.y, speed );

            StartCoroutine( WaitFxEnd( ) );
        }

        IEnumerator WaitFxEnd( )
        {
            // Waits on the same focusMoveEnd flag as the camera move command.
            while ( !_camMover.focusMoveEnd )
            {
                yield return null;
            }
            Debug.Log( "CameraMove End" );
            Stop( );
        }
    }
}
