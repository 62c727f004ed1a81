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
        [SerializeField] int m_Frequency = 44100, m_Channels = 1;
        public float length => m_Length;
        public int frequency => m_Frequency;
        public int channels => m_Channels;
        public int samples => (int)(m_Length * m_Frequency);
        public bool LoadAudioData() => true;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, m_Length = (float)lengthSamples / frequency, m_Channels = channels, m_Frequency = frequency };
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1, m_Pitch = 1;
        [SerializeField] bool m_PlayOnAwake = true, m_Loop, m_Mute;
        [NonSerialized] bool playing, paused;
        [NonSerialized] float started, shotsUntil;
        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public float pitch { get => m_Pitch; set => m_Pitch = value; }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public bool mute { get => m_Mute; set => m_Mute = value; }
        public bool playOnAwake { get => m_PlayOnAwake; set => m_PlayOnAwake = value; }
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        public bool ignoreListenerPause { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public float time
        {
            get => playing && m_Clip is not null ? (Elapsed % Math.Max(m_Clip.length, 1e-4f)) : 0;
            set => started = Time.unscaledTime - value / Math.Max(Math.Abs(m_Pitch), 1e-4f);
        }
        float Elapsed => (Time.unscaledTime - started) * Math.Abs(m_Pitch);
        public bool isPlaying => !paused && (playing && m_Clip is not null && (m_Loop || Elapsed < m_Clip.length) || Time.unscaledTime < shotsUntil);
        void Awake() { if (m_PlayOnAwake && m_Clip is not null) Play(); }
        public void Play() { playing = true; paused = false; started = Time.unscaledTime; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) { Play(); started += delay; }
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip is not null) shotsUntil = Math.Max(shotsUntil, Time.unscaledTime + clip.length); }
        public void Stop() { playing = paused = false; shotsUntil = 0; }
        public void Pause() { if (playing) paused = true; }
        public void UnPause() => paused = false;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
        public static bool pause { get; set; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        [SerializeField] List<string> names = new List<string>();
        [SerializeField] List<float> values = new List<float>();
        [NonSerialized] readonly Dictionary<string, AudioMixerGroup> groups = new Dictionary<string, AudioMixerGroup>();
        [NonSerialized] readonly Dictionary<string, AudioMixerSnapshot> snapshots = new Dictionary<string, AudioMixerSnapshot>();
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public AudioMixerSnapshot currentSnapshot { get; internal set; }
        public bool SetFloat(string name, float value) { var i = names.IndexOf(name); if (i < 0) { names.Add(name); values.Add(value); } else values[i] = value; return true; }
        public bool GetFloat(string name, out float value) { var i = names.IndexOf(name); value = i < 0 ? 0 : values[i]; return i >= 0; }
        public bool ClearFloat(string name) { var i = names.IndexOf(name); if (i < 0) return false; names.RemoveAt(i); values.RemoveAt(i); return true; }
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
        public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach) { if (snapshots.Length > 0) currentSnapshot = snapshots[Array.IndexOf(weights, weights.Max())]; }
    }
    public class AudioMixerGroup : Object { public AudioMixer audioMixer { get; internal set; } }
    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; internal set; }
        public void TransitionTo(float timeToReach) { if (audioMixer is not null) audioMixer.currentSnapshot = this; }
    }
}
