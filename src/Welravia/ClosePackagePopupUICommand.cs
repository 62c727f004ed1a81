/*
 * Empty command payload that serializes to an empty JSON object and reads nothing back; the bundle
 * popup root closes when it arrives.
 */
using UnityEngine;
using GameDataEditor;
using uFrame.MVVM;
using uFrame.Serialization;
using uFrame.Json;

namespace Welravia
{
    public struct ClosePackagePopupUICommand : IJSonSerializable
    {
        public string Serialize()
        {
            JSONClass ret = new JSONClass();

            return ret.ToString();
        }
        public void Deserialize(string json)
        {

        }
    }
}
