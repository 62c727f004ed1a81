// Stand-in for Unity's audio: sources, clips, mixers with exposed parameters and snapshots; they keep what they are told and play nothing (not Unity's code).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField] float m_Length = 1;
        public float length => m_Length;
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] bool m_PlayOnAwake = true, m_Loop;
        [NonSerialized] bool playing;
        [NonSerialized] float started, shotsUntil;
        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool isPlaying => playing && m_Clip is not null && (m_Loop || Time.unscaledTime - started < m_Clip.length) || Time.unscaledTime < shotsUntil;
        void Awake() { if (m_PlayOnAwake && m_Clip is not null) Play(); }
        public void Play() { playing = true; started = Time.unscaledTime; }
        public void PlayOneShot(AudioClip clip) { if (clip is not null) shotsUntil = Math.Max(shotsUntil, Time.unscaledTime + clip.length); }
        public void Stop() { playing = false; shotsUntil = 0; }
    }

    public class AudioListener : Behaviour { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        [SerializeField] List<string> names = new List<string>();
        [SerializeField] List<float> values = new List<float>();
        [NonSerialized] readonly Dictionary<string, AudioMixerGroup> groups = new Dictionary<string, AudioMixerGroup>();
        [NonSerialized] readonly Dictionary<string, AudioMixerSnapshot> snapshots = new Dictionary<string, AudioMixerSnapshot>();
        public AudioMixerSnapshot currentSnapshot { get; internal set; }
        public bool SetFloat(string name, float value) { var i = names.IndexOf(name); if (i < 0) { names.Add(name); values.Add(value); } else values[i] = value; return true; }
        // Every name is exposed (SetFloat takes any): one not set yet reads as its default, 0 dB.
        public bool GetFloat(string name, out float value) { var i = names.IndexOf(name); value = i < 0 ? 0 : values[i]; return true; }
        // The mixer asset is not there: a group path asked for is made on first use under Master.
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            var hits = groups.Where(g => g.Key.Contains(subPath)).Select(g => g.Value).ToArray();
            if (hits.Length > 0 || subPath is null) return hits;
            var path = subPath.StartsWith("Master") ? subPath : "Master/" + subPath;
            var grp = new AudioMixerGroup { name = path.Split('/').Last(), audioMixer = this };
            groups[path] = grp;
            return new[] { grp };
        }
        public AudioMixerSnapshot FindSnapshot(string name)
        {
            if (!snapshots.TryGetValue(name, out var s)) snapshots[name] = s = new AudioMixerSnapshot { name = name, audioMixer = this };
            return s;
        }
    }
    public class AudioMixerGroup : Object { public AudioMixer audioMixer { get; internal set; } }
    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; internal set; }
        public void TransitionTo(float timeToReach) { if (audioMixer is not null) audioMixer.currentSnapshot = this; }
    }
}
