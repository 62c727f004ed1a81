/*
 * Generated data of a tutorial conversation; it adds nothing to the conversation data.
 */
namespace Welravia
{
    public class TutorialInfoBase : ConversationInfo
    {
    }
}
