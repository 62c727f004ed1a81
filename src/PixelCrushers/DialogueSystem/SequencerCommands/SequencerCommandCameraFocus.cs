/*
 * Starts a focus fade on the main camera's CameraFilter with a fade-in time and a fade-out time,
 * each 0 when absent. It holds the sequence until the filter's fadeEnd flag turns true.
 */
using System.Collections;
using UnityEngine;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{

    public class SequencerCommandCameraFocus : SequencerCommand
    {
        private CameraFilter _filter;

        public SequencerCommandCameraFocus( )
        {
        }

        public void Start( )
        {
            Debug.Log( "CameraFocus" );

            this._filter = Camera.main.GetComponent<CameraFilter>( );
            float fadeInTime = GetParameterAsFloat( 0, 0.0f );
            float fadeOutTime = GetParameterAsFloat( 1, 0.0f );
            _filter.FocusFade( fadeInTime, fadeOutTime );

            StartCoroutine( WaitFxEnd( ) );
        }

        IEnumerator WaitFxEnd( )
        {
            // Polled once per frame, so the command ends on the first frame the flag reads true.
            while ( !_filter.fadeEnd )
            {
                yield return null;
            }
            Debug.Log( "CameraFocus End" );
            Stop( );
        }
    }
}
