 /*
  * Gives the conversation service its FindValidConversationCommand subscription. The subscription
  * routes to a virtual handler that does nothing here and is overridden to run the search. The
  * file also defines StartActionConversationCommand, which carries a ConversationInfo.
  */
 using System;
 using uFrame.IOC;
 using uFrame.Json;
 using uFrame.Kernel;
 using uFrame.MVVM;
 using uFrame.MVVM.Services;
 using UniRx;
using Random = UnityEngine.Random;
namespace Welravia {
    public class ConversationManagerServiceBase : SystemServiceMonoBehavior {

        /// <summary>
        /// Creates a new <see cref="ConversationManagerServiceBase"/> instance.
        /// </summary>
        public ConversationManagerServiceBase() {
        }

        public override void Setup() {
            base.Setup();
            this.OnEvent<FindValidConversationCommand>().Subscribe(this.FindValidConversationCommandHandler);
        }

        public virtual void FindValidConversationCommandHandler(FindValidConversationCommand data) {
        }
    }

public struct StartActionConversationCommand : IJSonSerializable
  {
   ConversationInfo _ConversationInfo;

   public ConversationInfo ConversationInfo
    {
        get
        {
            return _ConversationInfo;
        }
        set
        {
            _ConversationInfo = value;
        }
    }

   /// <summary>
   /// Serialize emits an empty JSON object and Deserialize changes nothing, so ConversationInfo is
   /// not part of the JSON form.
   /// </summary>
   public string Serialize() {
    JSONClass j = new JSONClass();
    return j.ToString();
   }

   public void Deserialize(string json) {
   }
  }
}
