/*
 * Holds one language's TextMesh Pro styling: font asset, material preset, size or auto-size range,
 * and spacing values.
 */
using DynamicBinding;
using Welravia;
using System;
using UniRx;
using UnityEngine;
using TMPro;
using uFrame.Kernel;

[Serializable]
public class TextLocalStyle
{
    /// <summary>
    /// ToString on these members gives the names themselves, such as zhcht.
    /// </summary>
    public enum Language { ko, en, ja, zhchs, zhcht };
    public Language language;
    public TMP_FontAsset font;
    public Material materialPreset;
    public float fontSize;
    public bool autoSize;
    public float minSize;
    public float maxSize;
    public bool overrideSpacingOption;
    public float characterSpacing;
    public float wordSpacing;
    public float lineSpacing;
    public float paragraphSpacing;
}
