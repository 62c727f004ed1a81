using Welravia;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{

    /// <summary>
    /// UI 카메라에 과거 장면 필터 효과를 적용한다.
    /// </summary>
    public class SequencerCommandUICamPastSceneFilter : SequencerCommand
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="SequencerCommandUICamPastSceneFilter"/> class.
        /// </summary>
        public SequencerCommandUICamPastSceneFilter( )
        {
        }

        /// <summary>
        /// Starts the command.
        /// </summary>
        public void Start( )
        {
            bool enable = GetParameterAsBool( 0 );
            uFrame.Kernel.uFrameKernel.EventAggregator.Publish( new UIPastSceneFilterCommand( ) { Enable = enable, EndCallback = base.Stop } );
        }
    }//end class
}//end namespace
