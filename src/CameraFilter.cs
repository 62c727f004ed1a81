/*
 * Screen effects of a camera that change over time on the frame loop: a full-screen color filter
 * (gray is neutral, black hides the scene), a color at the screen corners, and a focus that closes
 * in on the screen center and opens again. Each effect lowers its *End flag when it starts and
 * raises it when it is done, which the tasks and sequencer commands that start it wait for.
 */
using System;
using System.Collections;
using UnityEngine;

public class CameraFilter : MonoBehaviour
{
    public bool filterEnd = true;
    public bool cornerEnd = true;
    public bool fadeEnd = true;

    public Color FilterColor { get; private set; } = Color.gray;
    public Color CornerColor { get; private set; } = Color.clear;

    /// <summary>0 shows the whole screen, 1 only its focused center.</summary>
    public float Focus { get; private set; }

    private Coroutine _filterCoroutine;
    private Coroutine _cornerCoroutine;
    private Coroutine _focusCoroutine;

    public void SetFilter(Color color)
    {
        SetFilter(color, 0f);
    }

    public void SetFilter(Color color, float duration)
    {
        Color from = FilterColor;
        filterEnd = false;
        Restart(this, ref _filterCoroutine, Tween(duration, t => FilterColor = Color.Lerp(from, color, t), () => filterEnd = true));
    }

    public void SetCorner(Color color, float duration)
    {
        Color from = CornerColor;
        cornerEnd = false;
        Restart(this, ref _cornerCoroutine, Tween(duration, t => CornerColor = Color.Lerp(from, color, t), () => cornerEnd = true));
    }

    /// <summary>Closes the focus over fadeInTime, then opens it again over fadeOutTime.</summary>
    public void FocusFade(float fadeInTime, float fadeOutTime)
    {
        float from = Focus;
        fadeEnd = false;
        Restart(this, ref _focusCoroutine, Sequence(
            Tween(fadeInTime, t => Focus = Mathf.Lerp(from, 1f, t), null),
            Tween(fadeOutTime, t => Focus = Mathf.Lerp(1f, 0f, t), () => fadeEnd = true)));
    }

    /// <summary>Stops the owner's running coroutine, if any, and starts routine in its place.</summary>
    internal static void Restart(MonoBehaviour owner, ref Coroutine running, IEnumerator routine)
    {
        if (running != null)
        {
            owner.StopCoroutine(running);
        }
        running = owner.StartCoroutine(routine);
    }

    /// <summary>Calls step with the progress from 0 to 1 once a frame for duration seconds, then done.</summary>
    internal static IEnumerator Tween(float duration, Action<float> step, Action done)
    {
        for (float time = 0f; time < duration; time += Time.deltaTime)
        {
            step(time / duration);
            yield return null;
        }
        step(1f);
        if (done != null)
        {
            done();
        }
    }

    private static IEnumerator Sequence(IEnumerator first, IEnumerator second)
    {
        yield return first;
        yield return second;
    }
}

/// <summary>The color filter of the UI camera.</summary>
public class UICameraFilter : CameraFilter
{
}
