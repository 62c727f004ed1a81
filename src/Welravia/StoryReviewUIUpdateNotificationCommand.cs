/*
 * Notification carrying no fields: its serialized form is an empty JSON object and Deserialize
 * reads nothing back.
 */
using Welravia;
using uFrame.IOC;
using UniRx;
using uFrame.Kernel;
using UnityEngine;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Conventions;
using Bridge;

namespace Welravia
{
    public struct StoryReviewUIUpdateNotificationCommand : uFrame.MVVM.IJSonSerializable {
        public string Serialize() {
            var node = new uFrame.Json.JSONClass();
            return node.ToString();
        }
        /// <summary>
        /// The input string is never examined.
        /// </summary>
        public void Deserialize(string json) {
        }
    }
}
