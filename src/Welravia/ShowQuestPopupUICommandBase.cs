/*
 * Payload type for showing a quest popup: the EventDetailInfo to display plus an action for the OK
 * choice, each held in a private field behind a plain property. Serialize and Deserialize are
 * virtual so that ShowQuestPopupUICommand can override them.
 */
using GameDataEditor;
using uFrame.MVVM;
using UniRx;
using UnityEngine.Events;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Serialization;

namespace Welravia
{
    public class ShowQuestPopupUICommandBase : uFrame.MVVM.IJSonSerializable
    {
        private Welravia.EventDetailInfo _QuestInfo;
        
        private UnityEngine.Events.UnityAction _OkCallback;
        
        public EventDetailInfo QuestInfo
        {
            get
            {
                return _QuestInfo;
            }
            set
            {
                _QuestInfo = value;
            }
        }
        
        /// <summary>
        /// OkCallback may be left unset; UnityAction is a delegate, so an unset value is null.
        /// </summary>
        public UnityEngine.Events.UnityAction OkCallback
        {
            get
            {
                return _OkCallback;
            }
            set
            {
                _OkCallback = value;
            }
        }

        public virtual string Serialize()
        {
            uFrame.Json.JSONClass jsonObject = new uFrame.Json.JSONClass();
            return jsonObject.ToString();
        }

        public virtual void Deserialize(string json)
        {
        }
    }
}
