/*
 * Applies a colored corner effect through the main camera's CameraFilter and keeps the sequence
 * waiting until the filter reports the effect done. Parameter 0 is a ColorPalette color name and
 * parameter 1 is the fade time, 0 when absent.
 */
using System.Collections;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{

    public class SequencerCommandCameraCornerFilter : SequencerCommand
    {
        private CameraFilter _filter;

        public SequencerCommandCameraCornerFilter( )
        {
        }

        public void Start( )
        {
            Debug.Log( "CameraCornerFilter" );

            this._filter = Camera.main.GetComponent<CameraFilter>( );
            Color color = ColorPalette.GetColor( GetParameter( 0 ) );
            float fadeTime = GetParameterAsFloat( 1, 0.0f );
            _filter.SetCorner( color, fadeTime );

            StartCoroutine( WaitFxEnd( ) );
        }

        IEnumerator WaitFxEnd( )
        {
            // Checked once per frame.
            while ( !_filter.cornerEnd )
            {
                yield return null;
            }
            Debug.Log( "CameraCornerFilter End" );
            Stop( );
        }
    }
}
