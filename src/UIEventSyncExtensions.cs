using UnityEngine.UI;

/// <summary>
/// Each SetValue swaps the control's onValueChanged for a shared empty event, assigns the value,
/// then puts the original event back. Listeners registered on the original event are therefore not
/// called for this change. Because one empty event is shared by every control of a type, a listener
/// added to it while swapped in would reach all of them.
/// </summary>
public static class UIEventSyncExtensions
{

    /// <summary>
    /// Only ever swapped in for the duration of a single assignment; no listeners are added here.
    /// </summary>
    private static Slider.SliderEvent emptySliderEvent = new Slider.SliderEvent();
    public static void SetValue(this Slider instance, float value)
    {
        // Set the value without notifying the event handler
        Slider.SliderEvent originalEvent = instance.onValueChanged;
        instance.onValueChanged = emptySliderEvent;
        instance.value = value;
        instance.onValueChanged = originalEvent;
    }


    private static Toggle.ToggleEvent emptyToggleEvent = new Toggle.ToggleEvent();
    public static void SetValue(this Toggle instance, bool value)
    {
        // Set the value without notifying the event handler
        Toggle.ToggleEvent originalEvent = instance.onValueChanged;
        instance.onValueChanged = emptyToggleEvent;
        instance.isOn = value;
        instance.onValueChanged = originalEvent;
    }


    private static InputField.OnChangeEvent emptyInputFieldEvent = new InputField.OnChangeEvent();
    public static void SetValue(this InputField instance, string value)
    {
        // Set the value without notifying the event handler
        InputField.OnChangeEvent originalEvent = instance.onValueChanged;
        instance.onValueChanged = emptyInputFieldEvent;
        instance.text = value;
        instance.onValueChanged = originalEvent;
    }
}
