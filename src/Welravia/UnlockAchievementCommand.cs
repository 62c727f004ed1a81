/*
 * Carries one achievement ID and round-trips it through a JSON object under the key AchievementID.
 */
using UnityEngine;
using uFrame.MVVM;
using uFrame.Kernel;
namespace Welravia
{
    public struct UnlockAchievementCommand : uFrame.MVVM.IJSonSerializable
    {
        string _AchievementID;
        public string AchievementID
        { 
            get
            {
                return _AchievementID;
            }
            set
            {
                _AchievementID = value;
            }
        }
        
        public string Serialize()
        {
            var rootObject = new uFrame.Json.JSONClass();
            rootObject.Add("AchievementID", new uFrame.Json.JSONData(this.AchievementID));
            return rootObject.ToString();
        }
        
        public void Deserialize(string json)
        {
            var parsed = uFrame.Json.JSON.Parse(json);
            // If the key is absent, the existing AchievementID is kept rather than cleared.
            if(parsed["AchievementID"] != null)
            {
                this.AchievementID = parsed["AchievementID"].AsString;
            }
        }
    }
}
