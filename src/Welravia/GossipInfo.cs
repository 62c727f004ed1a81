/*
 * Takes the gossip type from the first slash-separated title segment and builds ConversationName
 * as ConversationType/Trigger.
 */
namespace Welravia {
    public class GossipInfo : GossipInfoBase {
        public GossipInfo(string gossipTitle) : base(gossipTitle) {
            string[] split = gossipTitle.Split('/');
            GossipType = MMTools.ConvertStringToEnum<GossipType>(split[0]);
            ConversationName = ConversationType + "/" + Trigger;
        }
    }
}
