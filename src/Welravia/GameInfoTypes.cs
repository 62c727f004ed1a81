/*
 * Small serialized settings and data holders that views and services share.
 */
using System;
using UnityEngine;

namespace Welravia
{
    /// <summary>An action to run the next time the game status returns to Normal.</summary>
    public class NormalStatusActionInfo
    {
        public NormalStatusActionType NormalStatusActionType;
        public Action Action;
    }

    /// <summary>The trigger box collider's offset, size and rotation while the object is in objStatus.</summary>
    [Serializable]
    public class TriggerBoxOffsetInfo
    {
        public ObjectStatus objStatus;
        public Vector2 offset;
        public Vector2 size;
        public Vector3 rotation;
    }

    /// <summary>The trigger icon's local offset while the object is in objStatus.</summary>
    [Serializable]
    public class TriggerIconOffsetInfo
    {
        public ObjectStatus objStatus;
        public float offSetX;
        public float offSetY;
    }

    /// <summary>One line of a letter: its height and where its text ends.</summary>
    [Serializable]
    public class LinePosition
    {
        public float EndXPosition;
        public float YPosition;
    }

    /// <summary>One touch minigame round: the level design, the sound of a break and the "intact,broken" sprite keys.</summary>
    [Serializable]
    public class TouchGameLevelDesign
    {
        public string LevelDesign;
        public string BreakingSound;
        public string SpriteKey;
    }
}
