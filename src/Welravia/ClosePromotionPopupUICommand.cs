/*
 * Close command for the promotion popup root; all of its members are inherited.
 */
using UnityEngine;
using GameDataEditor;
using uFrame.Serialization;
using uFrame.Json;

namespace Welravia
{
    public class ClosePromotionPopupUICommand : ClosePromotionPopupUICommandBase
    {
    }
}
