/*
 * A coroutine that can be started, stopped, paused, unpaused and restarted from plain code. Every
 * Task runs on one hidden runner object that survives scene changes.
 */
using System.Collections;
using UnityEngine;

namespace Welravia
{
    public class Task
    {
        private class Runner : MonoBehaviour { }

        private static Runner _runner;

        private IEnumerator _routine;
        private Coroutine _coroutine;
        private object _run;
        private bool _paused;

        public Task(IEnumerator routine, bool autoStart = true)
        {
            _routine = routine;
            if (autoStart)
            {
                Start();
            }
        }

        public void Start()
        {
            if (_run != null)
            {
                return;
            }
            if (_runner == null)
            {
                var go = new GameObject("TaskRunner");
                Object.DontDestroyOnLoad(go);
                _runner = go.AddComponent<Runner>();
            }
            var run = _run = new object();
            var coroutine = _runner.StartCoroutine(Run(_routine, run));
            if (_run == run)
            {
                _coroutine = coroutine;
            }
        }

        public void Stop()
        {
            if (_coroutine != null && _runner != null)
            {
                _runner.StopCoroutine(_coroutine);
            }
            _coroutine = null;
            _run = null;
        }

        public void Pause()
        {
            _paused = true;
        }

        public void Unpause()
        {
            _paused = false;
        }

        public void Restart(IEnumerator routine)
        {
            Stop();
            _routine = routine;
            _paused = false;
            Start();
        }

        private IEnumerator Run(IEnumerator routine, object run)
        {
            while (true)
            {
                if (_paused)
                {
                    yield return null;
                    continue;
                }
                if (!routine.MoveNext())
                {
                    break;
                }
                yield return routine.Current;
            }
            if (_run == run)
            {
                _coroutine = null;
                _run = null;
            }
        }
    }
}
