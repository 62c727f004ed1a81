/*
 * Shows a system message popup: each ShowSystemMessageCommand writes its message into the text
 * found at Awake and then opens the view. Once uFrame binding is finished, changes to the active
 * flag switch the UI container on and off directly.
 */
using TMPro;
using uFrame.Kernel;
using UniRx;
using UnityEngine;

namespace Welravia
{
public class BaseSystemMessageUIView : BaseSystemMessageUIViewBase
{
    private TextMeshProUGUI _textSystemMessage; 

    protected override void Awake()
    {
        base.Awake();
        _textSystemMessage = uiContainer.transform.Find("PnlSystemMessage/TextMessage").GetComponent<TextMeshProUGUI>();
    }
    
    public override void IsActiveChanged(bool active)
    {
        base.IsActiveChanged(active);

        // Before binding finishes, changes to the active flag leave the container untouched.
        if (!BaseSystemMessageUI.IsUFrameBindingFinished)
        {
            return;
        }

        if (uiContainer != null)
            uiContainer.SetActive(active); //코드를 통해서 강제로 껏다 켰다 해준다. 
    }


    protected override void SubscribeEvent()
    {
        base.SubscribeEvent();
        
        this.OnEvent<ShowSystemMessageCommand>().Subscribe(ShowSystemMessageHandler).DisposeWith(this);
    }

    private void ShowSystemMessageHandler(ShowSystemMessageCommand data)
    {
        _textSystemMessage.text = data.Message;
        ExecuteShow();
    }
}
}
