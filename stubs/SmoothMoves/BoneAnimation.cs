// Stand-in for SmoothMoves bone animations: named clips played against the frame clock, drawing nothing; not the vendor's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
    [Serializable]
    public class AnimationClipSMR
    {
        public string animationName;
        public WrapMode wrapMode = WrapMode.Once;
        public int fps = 30;
        public int frameCount = 30;
        public float length => fps > 0 ? (float)frameCount / fps : 0;
    }

    public class BoneAnimation : MonoBehaviour
    {
        public List<AnimationClipSMR> mAnimationClips = new List<AnimationClipSMR>();
        public bool updateColors;
        public Color mMeshColor = Color.white;
        AnimationClipSMR current;
        float time;

        public int GetAnimationClipIndex(string clipName) => mAnimationClips.FindIndex(c => c.animationName == clipName);
        public bool AnimationClipExists(string clipName) => GetAnimationClipIndex(clipName) >= 0;

        public void Play(string clipName)
        {
            int i = GetAnimationClipIndex(clipName);
            if (i < 0) { Debug.LogWarning("Animation clip " + clipName + " not found on " + name); return; }
            current = mAnimationClips[i];
            time = 0;
        }

        public void Stop() => current = null;
        public bool IsPlaying(string clipName) => current != null && current.animationName == clipName;
        public void SetMeshColor(Color color) { if (updateColors) mMeshColor = color; }

        void Update()
        {
            if (current == null) return;
            time += Time.deltaTime;
            if (time < current.length) return;
            switch (current.wrapMode)
            {
                case WrapMode.Loop: case WrapMode.PingPong: time %= Math.Max(current.length, 1e-6f); break;
                case WrapMode.ClampForever: time = current.length; break;
                default: current = null; break;
            }
        }
    }
}
