// Stand-in for TextMesh Pro text components: they hold their text and style, drawing nothing (not the plug-in's code).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject { }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        [SerializeField] protected float m_fontSize = 36;
        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public float fontSize { get => m_fontSize; set => m_fontSize = value; }
        public bool enableWordWrapping { get; set; } = true;
        public float lineSpacing { get; set; }
        public float preferredHeight => TextLayout.Height(m_text, m_fontSize, 1 + lineSpacing / 100f, enableWordWrapping ? rectTransform.rect.width : 0);
    }

    public class TextMeshProUGUI : TMP_Text { }
}
