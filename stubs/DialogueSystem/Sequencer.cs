// Stand-in for the Dialogue System's sequencer and its command base (not Pixel Crushers' code).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using PixelCrushers.DialogueSystem.SequencerCommands;

namespace PixelCrushers.DialogueSystem
{
    // Runs sequence text: steps "Name(arg, ...)[@seconds]" separated by ';'.
    // Each step runs the class SequencerCommand<Name> as a component on this GameObject until it calls Stop().
    public class Sequencer : MonoBehaviour
    {
        public delegate void FinishedSequenceDelegate();
        public event FinishedSequenceDelegate FinishedSequenceHandler;

        class Step { public string name; public string[] args; public float time; }

        static readonly Dictionary<string, Type> commandTypes = new Dictionary<string, Type>();
        readonly List<Step> queued = new List<Step>();
        readonly List<SequencerCommand> active = new List<SequencerCommand>();
        float startTime;

        public Transform Speaker { get; private set; }
        public Transform Listener { get; private set; }
        public bool IsPlaying { get; private set; }

        internal static float Now => Time.realtimeSinceStartup;

        public void Play(string sequence, Transform speaker, Transform listener)
        {
            Speaker = speaker; Listener = listener;
            startTime = Now;
            IsPlaying = true;
            foreach (var text in (sequence ?? string.Empty).Split(';'))
            {
                var step = Parse(text);
                if (step != null) queued.Add(step);
            }
            ActivateDue();
        }

        public void Stop()
        {
            if (!IsPlaying) return;
            foreach (var command in active) if (command != null) Destroy(command);
            active.Clear(); queued.Clear();
            Finish();
        }

        void Update()
        {
            if (!IsPlaying) return;
            ActivateDue();
            for (int i = active.Count - 1; i >= 0; i--)
            {
                var command = active[i];
                if (command != null && command.isPlaying) continue;
                active.RemoveAt(i);
                if (command != null) Destroy(command);
            }
            if (queued.Count == 0 && active.Count == 0) Finish();
        }

        void Finish()
        {
            IsPlaying = false;
            FinishedSequenceHandler?.Invoke();
            Destroy(gameObject);
        }

        void ActivateDue()
        {
            var elapsed = Now - startTime;
            foreach (var step in queued.ToArray())
            {
                if (step.time > elapsed) continue;
                queued.Remove(step);
                var type = FindCommand(step.name);
                if (type == null)
                {
                    if (DialogueDebug.LogWarnings) Debug.LogWarning(string.Format("{0}: Can't find any built-in sequencer command named {1}() or a sequencer command component named SequencerCommand{1}()", DialogueDebug.Prefix, step.name));
                    continue;
                }
                var command = (SequencerCommand)gameObject.AddComponent(type);
                command.Initialize(this, Speaker, Listener, step.args);
                active.Add(command);
            }
        }

        static Type FindCommand(string name)
        {
            if (commandTypes.TryGetValue(name, out var found)) return found;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType("PixelCrushers.DialogueSystem.SequencerCommands.SequencerCommand" + name) ?? asm.GetType("SequencerCommand" + name);
                if (t != null && typeof(SequencerCommand).IsAssignableFrom(t) && !t.IsAbstract) { found = t; break; }
            }
            return commandTypes[name] = found;
        }

        static Step Parse(string text)
        {
            text = text.Trim();
            if (text.Length == 0) return null;
            var step = new Step();
            int open = text.IndexOf('('), close = MatchingParen(text, open);
            if (open < 0 || close < 0) { step.name = text; step.args = new string[0]; return step; }
            step.name = text.Substring(0, open).Trim();
            var inner = text.Substring(open + 1, close - open - 1).Trim();
            step.args = inner.Length == 0 ? new string[0] : Array.ConvertAll(inner.Split(','), a => a.Trim());
            var rest = text.Substring(close + 1).Trim();
            if (rest.StartsWith("@")) float.TryParse(rest.Substring(1).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out step.time);
            return step;
        }

        static int MatchingParen(string s, int open)
        {
            if (open < 0) return -1;
            for (int i = open + 1, depth = 1; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')' && --depth == 0) return i;
            }
            return -1;
        }
    }
}

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public abstract class SequencerCommand : MonoBehaviour
    {
        string[] parameters = new string[0];
        public Sequencer Sequencer { get; private set; }
        protected Sequencer sequencer => Sequencer;
        protected Transform speaker { get; private set; }
        protected Transform listener { get; private set; }
        public string[] Parameters => parameters;
        public bool isPlaying { get; private set; } = true;

        public void Initialize(Sequencer sequencer, Transform speaker, Transform listener, params string[] parameters)
        {
            Sequencer = sequencer; this.speaker = speaker; this.listener = listener;
            this.parameters = parameters ?? new string[0];
        }

        protected void Stop()
        {
            if (!isPlaying) return;
            isPlaying = false;
            Destroy(this);
        }

        public string GetParameter(int i, string defaultValue = null) => i >= 0 && i < parameters.Length ? parameters[i] : defaultValue;
        public float GetParameterAsFloat(int i, float defaultValue = 0f)
            => float.TryParse(GetParameter(i), NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        public int GetParameterAsInt(int i, int defaultValue = 0)
            => int.TryParse(GetParameter(i), NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : defaultValue;
        public bool GetParameterAsBool(int i, bool defaultValue = false)
            => bool.TryParse(GetParameter(i), out var b) ? b : defaultValue;
    }

    public class SequencerCommandNone : SequencerCommand
    {
        void Start() => Stop();
    }

    public class SequencerCommandDelay : SequencerCommand
    {
        float stopTime;
        void Start() => stopTime = Sequencer.Now + GetParameterAsFloat(0);
        void Update() { if (Sequencer.Now >= stopTime) Stop(); }
    }
}
