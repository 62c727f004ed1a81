/*
 * Base fx service that wires each of four fx commands to a matching virtual handler. Setup
 * subscribes the handlers, which are empty here. A subclass overrides only the handlers whose
 * commands it acts on.
 */
namespace Welravia
{
    using System;
    using uFrame.Kernel;

    public class FxServiceBase : uFrame.Kernel.SystemServiceMonoBehavior
    {
		        
        public FxServiceBase()
        {
        }
        
        public override void Setup()
        {
 	        base.Setup();
	        OnEvent<ControlFxCommand>().Subscribe(ControlFxCommandHandler);
	        OnEvent<GenerateFxToTargetCommand>().Subscribe(GenerateFxToTargetCommandHandler);
	        OnEvent<ClearFxCommand>().Subscribe(ClearFxCommandHandler);
	        OnEvent<GenerateFxCommand>().Subscribe(GenerateFxCommandHandler);

        }
        /// <summary>
        /// The empty default lets the command arrive and be ignored when no override exists.
        /// </summary>
        public virtual void ControlFxCommandHandler(ControlFxCommand data)
        {      
        }

        public virtual void GenerateFxToTargetCommandHandler(GenerateFxToTargetCommand data)
        {
        }

        public virtual void ClearFxCommandHandler(ClearFxCommand data)
        {
        }

        public virtual void GenerateFxCommandHandler(GenerateFxCommand data)
        {
        }
    }
}
