using Welravia;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{

    /// <summary>
    /// UI 카메라에 플래시백 효과를 적용한다.
    /// </summary>
    public class SequencerCommandUICamFlashback : SequencerCommand
    {  

        /// <summary>
        /// Initializes a new instance of the <see cref="SequencerCommandUICamFlashback"/> class.
        /// </summary>
        public SequencerCommandUICamFlashback( )
        {
        }

        /// <summary>
        /// Starts the command.
        /// </summary>
        public void Start( )
        {
            bool enable = GetParameterAsBool( 0 );
            uFrame.Kernel.uFrameKernel.EventAggregator.Publish( new UIFlashbackCommand( ) { Enable = enable, EndCallback = base.Stop } );
        }
    }//end class
}//end namespace
