/*
 * Base view model for the tutorial manager. It declares no properties or commands of its own, so
 * binding, serialization and the command and property lists all come entirely from ViewModel.
 */
using System.Collections.Generic;
using ModestTree;
using Zenject;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.MVVM.ViewModels;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using UniRx;

namespace Welravia
{
    public class TutorialManagerViewModelBase : ViewModel
    {
        public TutorialManagerViewModelBase(IEventAggregator aggregator) : base(aggregator)
        {
        }


        public override void Bind()
        {
            base.Bind();
        }

        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
        }

        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
        }

        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }

        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
        }
    }
    
}
