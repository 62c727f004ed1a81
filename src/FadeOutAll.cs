/*
 * Fades every object in a shared list to transparent. The bone path delegates to each
 * CharacterAutoAction and succeeds at once. The sprite path lowers alpha one step per tick from
 * the elapsed time reset in OnStart.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class FadeOutAll : Action
{
    public SharedGameObjectList targetList;
    public float duration;
    public bool useBoneAnim;

    private Color _color;
    private float _elapsedTime;

    public override void OnStart()
    {
        _elapsedTime = 0.0f;
    }

    public override TaskStatus OnUpdate()
    {
        if (useBoneAnim)
        {
            for (int i = 0; i < targetList.Value.Count; i++)
            {
                CharacterAutoAction charAction = targetList.Value[i].GetComponent<CharacterAutoAction>();

                // Durations below float.Epsilon, including 0, hide each object immediately instead
                // of starting a coroutine.
                if (duration < float.Epsilon)
                {
                    charAction.SetInvisible();
                    Debug.Log("invisible");
                }
                else
                {
                    StartCoroutine(charAction.FadeOut(duration));
                }
            }

            return TaskStatus.Success;
        }
        else
        {
            //fade out
            while (_elapsedTime < duration)
            {
                // This acts as one step per tick because the body always returns. With duration 2
                // and elapsed 0.5, alpha becomes 0.75. A zero duration succeeds without changing
                // any alpha.
                _elapsedTime += Time.deltaTime;

                for (int i = 0; i < targetList.Value.Count; i++)
                {
                    SpriteRenderer renderer = targetList.Value[i].GetComponent<SpriteRenderer>();
                    _color = renderer.color;
                    _color.a = Mathf.Lerp(1.0f, 0.0f, _elapsedTime / duration);
                    renderer.color = _color;
                }

                return TaskStatus.Running;
            }

            return TaskStatus.Success;
        }
    }
}
