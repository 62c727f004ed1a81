/*
 * Plays whatever sequence text is typed into the InputField on the same GameObject, logging the
 * text when started and again when the sequencer finishes.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class ShootSequence : MonoBehaviour
{
    private InputField inputField;

    public void Awake()
    {
        inputField = GetComponent<InputField>();
    }

    public void PlaySequence()
    {
        Debug.Log(inputField.text);
        var sequen = DialogueManager.PlaySequence(inputField.text);

        sequen.FinishedSequenceHandler += () =>
        {
            Debug.Log("Finished Sequencer : " + inputField.text);
        };
    }
}
