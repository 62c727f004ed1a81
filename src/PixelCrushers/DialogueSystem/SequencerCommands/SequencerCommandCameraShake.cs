/*
 * Shakes the main camera through CameraMoveController, with amplitude, frequency, fade-in and
 * fade-out taken from parameters 0 to 3, each 0 when absent. It holds the sequence until the
 * controller's shakeEnd flag is true.
 */
using System.Collections;
using UnityEngine;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{

    public class SequencerCommandCameraShake : SequencerCommand
    {
        private CameraMoveController _camMover;

        public SequencerCommandCameraShake( )
        {
        }

        public void Start( )
        {
            Debug.Log( "CameraShake" );

            this._camMover = Camera.main.GetComponent<CameraMoveController>( );
            float amplitude = GetParameterAsFloat( 0, 0.0f );
            float frequency = GetParameterAsFloat( 1, 0.0f );
            float fadeIn = GetParameterAsFloat( 2, 0.0f );
            float fadeOut = GetParameterAsFloat( 3, 0.0f );
            _camMover.CameraShaking( amplitude, frequency, fadeIn, fadeOut );

            StartCoroutine( WaitFxEnd( ) );
        }

        IEnumerator WaitFxEnd( )
        {
            // One check per frame, so Stop runs on the first frame the flag reads true.
            while ( !_camMover.shakeEnd )
            {
                yield return null;
            }
            Debug.Log( "CameraShake End" );
            Stop( );
        }
    }
}
