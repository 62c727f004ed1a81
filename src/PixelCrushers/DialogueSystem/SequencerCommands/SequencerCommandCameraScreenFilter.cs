/*
 * Tints the whole main-camera view through CameraFilter.SetFilter, using a ColorPalette color
 * named by parameter 0 and a fade time from parameter 1 (0 when absent). It keeps the sequence
 * waiting until filterEnd reads true.
 */
using System.Collections;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{

    public class SequencerCommandCameraScreenFilter : SequencerCommand
    {
        private CameraFilter _filter;

        public SequencerCommandCameraScreenFilter( )
        {
        }

        public void Start( )
        {
            Debug.Log( "CameraScreenFilter" );

            this._filter = Camera.main.GetComponent<CameraFilter>( );
            Color color = ColorPalette.GetColor( GetParameter( 0 ) );
            float fadeTime = GetParameterAsFloat( 1, 0.0f );
            _filter.SetFilter( color, fadeTime );

            StartCoroutine( WaitFxEnd( ) );
        }

        IEnumerator WaitFxEnd( )
        {
            // Checked once per frame.
            while ( !_filter.filterEnd )
            {
                yield return null;
            }
            Debug.Log( "CameraScreenFilter End" );
            Stop( );
        }
    }
}
