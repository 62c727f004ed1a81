/*
 * A fieldless struct fulfils IJSonSerializable, so a serialize and deserialize round trip carries
 * no state.
 */
using uFrame.MVVM;
using uFrame.Json;

namespace Welravia {
    public struct CloseModalPopupCommand : IJSonSerializable {
        public string Serialize() {
            var o = new JSONClass();
            
            
            
            return o.ToString();
        }

        /// <summary>
        /// Input is ignored, since there are no fields to fill.
        /// </summary>
        public void Deserialize(string json) {
        }
    }
}
