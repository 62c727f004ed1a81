/*
 * Timeline clip asset that creates a BarkBehaviour playable from its template. It fills in the
 * listener transform by resolving the exposed reference against the playing graph, which lets a
 * clip asset point at a scene object.
 */
using System;
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

namespace PixelCrushers.DialogueSystem
{

    /// <summary>
    /// Custom timeline clip (non-basic). Implements wizard's recommended method
    /// for creating custom Timeline clips. See "Using an explicit ScriptPlayable Create" at
    /// https://docs.unity3d.com/Packages/com.unity.timeline@1.0/manual/clips_asset.html.
    /// </summary>
	[Serializable]
	public class BarkClip : PlayableAsset, ITimelineClipAsset
	{
        public BarkBehaviour template = new BarkBehaviour();

        public ExposedReference<Transform> listener;

        public ClipCaps clipCaps
		{
			// None means the clip offers no blending, looping, extrapolation or speed change in
			// the timeline.
			get { return ClipCaps.None; }
		}

		public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
		{
            var playable = ScriptPlayable<BarkBehaviour>.Create(graph, template);
            var clone = playable.GetBehaviour();
            clone.listener = listener.Resolve(graph.GetResolver());
			return playable;
		}
	}
}
