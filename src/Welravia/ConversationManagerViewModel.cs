/*
 * Supplies the computed IsOnConversation value, which is true exactly when a current conversation
 * info is set and false when it is null.
 */
using UnityEngine;

namespace Welravia {
    public class ConversationManagerViewModel : ConversationManagerViewModelBase {
        public ConversationManagerViewModel(uFrame.Kernel.IEventAggregator aggregator)
            :base (aggregator) {

        }

        public override bool ComputeIsOnConversation() {
            return CurConversationInfo != null;
        }
    }
}
