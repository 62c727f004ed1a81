/*
 * Keeps a UGUI Text or TextMeshPro label filled with localized text and style. It applies them
 * once on Awake and again each time a LanguageChangedEvent arrives, and the subscription is
 * disposed with the component.
 */
using Welravia;
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;
using uFrame.Kernel;

// =============================================================== //
// UGUI용 로컬라이즈된 컴포넌트
// =============================================================== //
public class TextLocalizer : uFrameComponent
{
    /// <summary>
    /// When set, the text lookup uses localizedTextKey with a fixed suffix appended; the style key
    /// is never suffixed.
    /// </summary>
    public bool dependOnPublisher;
    public string localizedTextKey;
    public string localizedTextStyleKey;

    private Text _textComp = null;
    private TMPro.TextMeshProUGUI _tmpComp = null;

    void Awake()
    {
        _textComp = this.transform.GetComponent<Text>();
        // A legacy Text takes priority, and the TextMeshPro component is only looked up when none
        // is found.
        if (_textComp == null)
            _tmpComp = this.transform.GetComponent<TMPro.TextMeshProUGUI>();
        LocalizeUI();
        this.OnEvent<LanguageChangedEvent>()
           .Subscribe(e => LocalizeUI())
           .DisposeWith(this);
    }
    private void LocalizeUI()
    {
        string mergedKey = localizedTextKey;
        if (dependOnPublisher)
            mergedKey += "_Gseeds";

        if (_textComp != null)
        {
            // The emptiness test is on the raw key, so an empty key skips the text lookup even
            // when the suffix would be appended.
            if (string.IsNullOrEmpty(localizedTextKey) == false)
                _textComp.text = ResourceManager.Instance.GetLocalizedText(mergedKey);
            if (string.IsNullOrEmpty(localizedTextStyleKey) == false)
                ResourceManager.Instance.SetTextStyleFromLocalization(_textComp, localizedTextStyleKey);
        }
        else
        {
            if (string.IsNullOrEmpty(localizedTextKey) == false)
                _tmpComp.text = ResourceManager.Instance.GetLocalizedText(mergedKey);
            if (string.IsNullOrEmpty(localizedTextStyleKey) == false)
                ResourceManager.Instance.SetTextStyleFromLocalization(_tmpComp, localizedTextStyleKey);
        }    
    }
}
