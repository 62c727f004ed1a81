/*
 * The scene's dialogue UI component, which MMTools.MMDialogueUI finds.
 */
using UnityEngine;

public class MMDialogueUI : MonoBehaviour
{
}
