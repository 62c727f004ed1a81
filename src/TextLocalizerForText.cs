/*
 * Localizes a Unity UI Text. On Awake and on every language change, it sets the text from its key
 * and applies the first style whose language matches the current code.
 */
using DynamicBinding;
using Welravia;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using uFrame.Kernel;

[Serializable]
public class TextLocalStyleForText
{
    /// <summary>
    /// Enum names are compared as strings with the language code, so ko, en, ja, zhchs and zhcht
    /// match, while a code such as kr matches no style.
    /// </summary>
    public enum Language { ko, en, ja, zhchs, zhcht };
    public Language language;
    public Font font;
    public int fontSize;
    public bool bestfit;
    public int minSize;
    public int maxSize;
}

public class TextLocalizerForText : uFrameComponent
{
    public string localizedTextKey;
    public TextLocalStyleForText[] textLocalStyles;
    Text _text;

    private void Awake()
    {
        _text = transform.GetComponent<Text>();
        LocalizeUI(PixelCrushers.DialogueSystem.Localization.Language);


        this.OnEvent<LanguageChangedEvent>().Subscribe(a => {
            LocalizeUI(a.Language);
        }).DisposeWith(this);
    }

    void LocalizeUI(string language)
    {
        // An empty key leaves the authored text in place, but the style is still applied.
        if (!string.IsNullOrEmpty(localizedTextKey))
        {
            _text.text = ResourceManager.GetLocalizedText(localizedTextKey);
        }

        TextLocalStyleForText textLocalStyle = GetTextLocalStyle(language);
        if (textLocalStyle != null)
        {
            ResourceManager.SetTextStyleFromLocalization(_text, textLocalStyle);
        }
    }

    TextLocalStyleForText GetTextLocalStyle(string language)
    {
        if (textLocalStyles != null)
        {
            for (int i = 0; i < textLocalStyles.Length; i++)
            {
                // The first match wins; a null array or no match returns null, and the Text keeps
                // its current style.
                if (string.Equals(textLocalStyles[i].language.ToString(), language))
                {
                    return textLocalStyles[i];
                }
            }
        }
        return null;
    }
}
