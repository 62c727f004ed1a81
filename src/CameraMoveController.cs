/*
 * Moves, zooms and shakes its camera over time on the frame loop. Each move lowers its *End flag
 * when it starts and raises it when it is done, which the tasks and sequencer commands that start
 * it wait for. A fixed camera stays on its target until CameraFixRelease puts it back where it was.
 * Fades during a move use the CameraFilter on the same camera.
 */
using System.Collections;
using UnityEngine;

public class CameraMoveController : MonoBehaviour
{
    public bool focusMoveEnd = true;
    public bool shakeEnd = true;
    public bool zoomEnd = true;

    /// <summary>The zoom ratio: 2 shows half as much of the scene as 1.</summary>
    public float Zoom { get; private set; } = 1f;

    private Coroutine _moveCoroutine;
    private Coroutine _zoomCoroutine;
    private Coroutine _shakeCoroutine;
    private Vector3? _positionBeforeFix;
    private Vector3 _shakeOffset;
    private float _baseOrthographicSize;

    /// <summary>Moves to (x, y) at speed units a second (at once when speed is 0) and stays there.</summary>
    public void CameraFix(float x, float y, float speed)
    {
        if (_positionBeforeFix == null)
        {
            _positionBeforeFix = transform.position;
        }
        focusMoveEnd = false;
        CameraFilter.Restart(this, ref _moveCoroutine, MoveTo(x, y, speed, 0f));
    }

    public void CameraFixRelease()
    {
        if (_positionBeforeFix != null)
        {
            if (_moveCoroutine != null)
            {
                StopCoroutine(_moveCoroutine);
            }
            transform.position = _positionBeforeFix.Value;
            _positionBeforeFix = null;
            focusMoveEnd = true;
        }
    }

    /// <summary>
    /// Moves to (x, y) at speed units a second (at once when speed is 0). With a fade time, the screen
    /// filter goes black over that time before the move and back to neutral after it.
    /// </summary>
    public void CameraFocusMove(float x, float y, float fadeInOutTime, float speed)
    {
        focusMoveEnd = false;
        CameraFilter.Restart(this, ref _moveCoroutine, MoveTo(x, y, speed, fadeInOutTime));
    }

    /// <summary>Zooms to the ratio over duration seconds.</summary>
    public void CameraZoom(float ratio, float duration)
    {
        Camera cam = GetComponent<Camera>();
        if (Zoom == 1f && cam != null)
        {
            _baseOrthographicSize = cam.orthographicSize;
        }
        float from = Zoom;
        zoomEnd = false;
        CameraFilter.Restart(this, ref _zoomCoroutine, CameraFilter.Tween(duration, t =>
        {
            Zoom = Mathf.Lerp(from, ratio, t);
            if (cam != null && Zoom > 0f)
            {
                cam.orthographicSize = _baseOrthographicSize / Zoom;
            }
        }, () => zoomEnd = true));
    }

    /// <summary>Shakes by up to amountX and amountY, speed times a second, easing out over duration seconds.</summary>
    public void CameraShaking(float amountX, float amountY, float speed, float duration)
    {
        shakeEnd = false;
        CameraFilter.Restart(this, ref _shakeCoroutine, CameraFilter.Tween(duration, t =>
        {
            float phase = Time.time * speed * 2f * Mathf.PI;
            float strength = 1f - t;
            Vector3 offset = new Vector3(Mathf.Sin(phase) * amountX * strength, Mathf.Sin(phase * 1.3f) * amountY * strength, 0f);
            transform.position += offset - _shakeOffset;
            _shakeOffset = offset;
        }, () => shakeEnd = true));
    }

    private IEnumerator MoveTo(float x, float y, float speed, float fadeTime)
    {
        CameraFilter filter = fadeTime > 0f ? GetComponent<CameraFilter>() : null;
        if (filter != null)
        {
            filter.SetFilter(Color.black, fadeTime);
            yield return new WaitUntil(() => filter.filterEnd);
        }
        Vector3 target = new Vector3(x, y, transform.position.z);
        while (speed > 0f && transform.position != target)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            yield return null;
        }
        transform.position = target;
        if (filter != null)
        {
            filter.SetFilter(Color.gray, fadeTime);
            yield return new WaitUntil(() => filter.filterEnd);
        }
        focusMoveEnd = true;
    }
}
