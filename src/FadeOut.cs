/*
 * Fades a single target out, through its CharacterAutoAction when a BoneAnimation is found on it
 * or its children, or else by lowering its SpriteRenderer alpha. Components are looked up in
 * OnAwake, and again in OnStart whenever the shared target has changed. OnStart starts the fade,
 * OnUpdate reports its progress, and OnEnd forces the final transparent state.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using SmoothMoves;

[TaskCategory("Welravia")]
public class FadeOut : Action
{
    public SharedGameObject target;
    public float duration;

    private GameObject _oldTarget;
    private BoneAnimation boneAnim;
    private CharacterAutoAction charAction;
    private SpriteRenderer renderer;

    private Color _color;
    private float _elapsedTime;

    public override void OnAwake()
    {
        base.OnAwake();

        _oldTarget = target.Value;
        GetComponentsFromTarget();
    }

    public override void OnStart()
    {
        if (_oldTarget != target.Value)
        {
            _oldTarget = target.Value;
            GetComponentsFromTarget();
        }

        // An earlier lookup that found neither component is retried on every start.
        if (boneAnim == null && renderer == null)
            GetComponentsFromTarget();

        if (boneAnim)
        {
            if (duration < float.Epsilon)
                charAction.SetInvisible();
            else
                StartCoroutine(charAction.FadeOut(duration));
        }

        // Capturing the colour here keeps its RGB values; OnUpdate only rewrites alpha.
        if (renderer)
            _color = renderer.color;

        _elapsedTime = 0.0f;
    }

    public override void OnEnd()
    {
        // Both paths snap to invisible when the task ends, whatever point the fade had reached.
        if (boneAnim)
        {
            charAction.SetInvisible();
        }

        if (renderer)
        {
            _color.a = 0.0f;
            renderer.color = _color;
        }
    }

    void GetComponentsFromTarget()
    {
        // Cleared first so that a target lacking these components doesn't keep references from the
        // previous target.
        boneAnim = null;
        renderer = null;
        if (_oldTarget != null)
        {
            boneAnim = target.Value.GetComponent<BoneAnimation>();
            
            if (boneAnim == null)
                boneAnim = target.Value.GetComponentInChildren<BoneAnimation>();

            renderer = target.Value.GetComponent<SpriteRenderer>();

            // CharacterAutoAction is taken from the object that holds the BoneAnimation, which may
            // be a child of the target.
            if (boneAnim)
                charAction = boneAnim.GetComponent<CharacterAutoAction>();
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (boneAnim == null && renderer == null)
            return TaskStatus.Failure;

        // When both components exist the bone path wins here, and success waits for the
        // CharacterAutoAction fadeEnd flag.
        if (boneAnim)
        {
            if (!charAction.fadeEnd)
                return TaskStatus.Running;
            else
                return TaskStatus.Success;
        }
        else if (renderer)
        {
            if (_elapsedTime < duration)
            {
                _elapsedTime += Time.deltaTime;

                // Alpha falls linearly: with duration 1 and elapsed 0.25, alpha is 0.75.
                _color.a = Mathf.Lerp(1.0f, 0.0f, _elapsedTime / duration);
                if (renderer)
                    renderer.color = _color;

                return TaskStatus.Running;
            }
            else
                return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
