/*
 * Zooms the main camera through CameraMoveController, passing a zoom value and a speed from
 * parameters 0 and 1 (0 when absent). It keeps the sequence waiting until zoomEnd reads true.
 */
using System.Collections;
using UnityEngine;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{

    public class SequencerCommandCameraZoom : SequencerCommand
    {
        private CameraMoveController _camMover;

        public SequencerCommandCameraZoom( )
        {
        }

        public void Start( )
        {
            Debug.Log( "CameraZoom" );

            this._camMover = Camera.main.GetComponent<CameraMoveController>( );
            float zoomIn = GetParameterAsFloat( 0, 0.0f );
            float speed = GetParameterAsFloat( 1, 0.0f );
            _camMover.CameraZoom( zoomIn, speed );

            StartCoroutine( WaitFxEnd( ) );
        }

        IEnumerator WaitFxEnd( )
        {
            // One check per frame, so Stop runs on the first frame after the zoom reports it is
            // done.
            while ( !_camMover.zoomEnd )
            {
                yield return null;
            }
            Debug.Log( "CameraZoom End" );
            Stop( );
        }
    }
}
