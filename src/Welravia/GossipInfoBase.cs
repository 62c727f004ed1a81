/*
 * Generated data of a gossip conversation ("GossipTouch/Enfield"): the conversation data of its
 * title plus the gossip's type and its trigger, the title's second segment.
 */
namespace Welravia
{
    public class GossipInfoBase : ConversationInfo
    {
        private GossipType _GossipType;
        private string _Trigger;

        public GossipInfoBase(string gossipTitle) : base(gossipTitle)
        {
            string[] split = (gossipTitle ?? string.Empty).Split('/');
            _Trigger = split.Length > 1 ? split[1] : string.Empty;
        }

        public GossipType GossipType { get { return this._GossipType; } set { this._GossipType = value; } }

        public string Trigger { get { return this._Trigger; } set { this._Trigger = value; } }
    }
}
