/*
 * Tells the main camera's CameraMoveController to release a fixed camera, then ends the command in
 * the same call without waiting for any camera motion. A missing controller logs an error and ends
 * the command.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandCameraFixRelease : SequencerCommand
    {
        private CameraMoveController _camMover;

        public SequencerCommandCameraFixRelease( )
        {
        }

        public void Start( )
        {
            this._camMover = Camera.main.GetComponent<CameraMoveController>( );
            if ( this._camMover == null )
            {
                Debug.LogError( "can't find camera move component" );
                Stop( );
                return;
            }

            _camMover.CameraFixRelease( );
            Stop( );
        }
    }
}
