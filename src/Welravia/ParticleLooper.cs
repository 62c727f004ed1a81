/*
 * Replays the particle systems of an effect: once they have all finished, it waits loopDelay
 * seconds and plays them again, until Stop.
 */
using System.Collections;
using UnityEngine;

namespace Welravia
{
    public class ParticleLooper : MonoBehaviour
    {
        public float loopDelay;

        private Coroutine _loop;

        public void Play()
        {
            Stop();
            _loop = StartCoroutine(Loop());
        }

        public void Stop()
        {
            if (_loop != null)
            {
                StopCoroutine(_loop);
                _loop = null;
            }
            foreach (var particle in GetComponentsInChildren<ParticleSystem>())
            {
                particle.Stop();
            }
        }

        private IEnumerator Loop()
        {
            var particles = GetComponentsInChildren<ParticleSystem>();
            while (true)
            {
                foreach (var particle in particles)
                {
                    particle.Play(false);
                }
                yield return null;
                while (System.Array.Exists(particles, p => p.IsAlive(false)))
                {
                    yield return null;
                }
                yield return new WaitForSeconds(loopDelay);
            }
        }
    }
}
