/*
 * Inheritable class form of a payload-free command, whose virtual Serialize and Deserialize give
 * subclasses a place to add fields.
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
    public class OpenTeatimeUICommandBase : uFrame.MVVM.IJSonSerializable {
        
        public OpenTeatimeUICommandBase(){
        }
        /// <summary>
        /// By default this returns an empty JSON object.
        /// </summary>
        public virtual string Serialize() {
            var node = new uFrame.Json.JSONClass();
            return node.ToString();
        }
        public virtual void Deserialize(string json) {
        }
    }
}
