/*
 * Carries a reset state as a domain event and writes it as a JSON object holding the enum's
 * integer value under the key State; Deserialize reads that integer back and casts it to the enum.
 */
using uFrame.Kernel;
using uFrame.Json;
using uFrame.MVVM;
using uFrame.Attributes;

namespace Welravia
{
	public struct ResetGameDataEvent : IJSonSerializable
	{
        private ResetGameDataEventState _State;

        public ResetGameDataEventState State
        {
            get { return _State; }
            set { _State = value; }
        }

		public string Serialize()
		{
			JSONClass jsonData = new JSONClass();
			jsonData.Add("State", new JSONData((int)State));
			return jsonData.ToString();
		}
        
		public void Deserialize(string json)
		{
			JSONNode jsonData = JSON.Parse(json);
            State = (ResetGameDataEventState)(jsonData["State"].AsInt);
		}
    }
}
