/*
 * Base for the journal end event. It carries no data, so Serialize yields an empty JSON object and
 * Deserialize ignores its input. Both are virtual.
 */
using Invert.uFrame.MVVM;
using uFrame.Json;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.Services;

namespace Welravia
{
    public class ExperimentJournalEndEventBase : IJSonSerializable 
    {
        public virtual string Serialize()
        {
            var node = new JSONClass();
            return node.ToString();
        }

        public virtual void Deserialize(string json)
        {
        }
    }
}
