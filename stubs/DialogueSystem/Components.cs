// Stand-in for the Dialogue System's scene components: bark UI, actor name override, Lua trigger, selector, timeline bark behaviour (not Pixel Crushers' code).
using UnityEngine;
using UnityEngine.Playables;

namespace PixelCrushers.DialogueSystem
{
    public class OverrideActorName : MonoBehaviour
    {
        public string overrideName;
        public string internalName;
    }

    // The game only holds references to its Lua triggers.
    public class LuaTrigger : MonoBehaviour { }

    // Player-side selector of usable objects; the game only requires it on the player.
    public class Selector : MonoBehaviour { }

    // Timeline bark playable data (BarkClip creates it).
    public class BarkBehaviour : PlayableBehaviour
    {
        public string conversation;
        public Transform listener;
    }
}

namespace PixelCrushers.DialogueSystem.TextMeshPro
{
    // Bark bubble: holds the line in barkText while the bark plays; Show/Hide toggle its visibility.
    public class TextMeshProBarkUI : MonoBehaviour
    {
        public TMPro.TextMeshProUGUI barkText;
        public float duration = 4f;
        public bool IsPlaying { get; private set; }

        public void Bark(Subtitle subtitle)
        {
            if (barkText == null) barkText = GetComponentInChildren<TMPro.TextMeshProUGUI>(true);
            if (barkText != null) barkText.text = subtitle.formattedText;
            IsPlaying = true;
            Show();
        }

        public void Show() => SetVisible(true);
        public void Hide() => SetVisible(false);
        internal void Finish() { IsPlaying = false; Hide(); }

        void SetVisible(bool visible)
        {
            if (barkText != null) barkText.enabled = visible;
        }
    }
}
