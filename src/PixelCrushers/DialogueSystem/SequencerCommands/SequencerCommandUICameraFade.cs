/*
 * Fades the UI camera through its UICameraFilter, using gray for "in" and black for "out", and
 * keeps the sequence waiting until filterEnd reads true. The camera is found by the object name
 * "UICamera", and if it or its filter is missing the command logs an error and stops.
 */
using System.Collections;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{

    public class SequencerCommandUICameraFade : SequencerCommand
    {
        private UICameraFilter _filter;

        public SequencerCommandUICameraFade( )
        {
        }

        public void Start( )
        {
            Debug.Log( "UICameraFade" );

            GameObject uiCamera = GameObject.Find( "UICamera" );
            this._filter = uiCamera != null ? uiCamera.GetComponent<UICameraFilter>( ) : null;
            if ( _filter == null )
            {
                Debug.LogError( "_filter is null" );
                Stop( );
                return;
            }
            string inOrOut = GetParameter( 0 );
            // float.Parse has no fallback value, so parameter 1 must be present and numeric.
            float fadeTime = float.Parse( GetParameter( 1 ) );

            // The string comparison is case-sensitive, so only lowercase "in" and "out" choose a
            // color.
            if ( inOrOut == "in" )
            {
                _filter.SetFilter( Color.gray, fadeTime );
            }
            else if ( inOrOut == "out" )
            {
                _filter.SetFilter( Color.black, fadeTime );
            }

            StartCoroutine( WaitFxEnd( ) );
        }

        IEnumerator WaitFxEnd( )
        {
            while ( !_filter.filterEnd )
            {
                yield return null;
            }
            Debug.Log( "UICameraFade End" );
            Stop( );
        }
    }
}
