// Stand-in for Unity's Animator and ParticleSystem (plain own code): states and effects that run
// for a length of time; the host builds them as the editor would have saved them.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly string state;
        public readonly float normalizedTime;

        public AnimatorStateInfo(string state, float normalizedTime)
        {
            this.state = state;
            this.normalizedTime = normalizedTime;
        }

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    public class Animator : Behaviour
    {
        // The state played when the object awakes.
        public string defaultState;
        private readonly Dictionary<string, (float length, string onEnd)> states = new Dictionary<string, (float, string)>();
        private string state;
        private float time;
        private bool ended;

        /// <summary>
        /// A state of the given length in seconds; onEnd is sent to the object's scripts when its
        /// normalizedTime first passes 1 (the clip's animation event).
        /// </summary>
        public void addState(string name, float length = 1, string onEnd = null)
        {
            states[name] = (length, onEnd);
        }

        public void Play(string stateName)
        {
            state = stateName;
            time = 0;
            ended = false;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state, time);
        }

        internal override void awake()
        {
            if (defaultState != null)
            {
                Play(defaultState);
            }
        }

        internal void advance()
        {
            if (state == null)
            {
                return;
            }
            states.TryGetValue(state, out (float length, string onEnd) s);
            time += Time.deltaTime / (s.length > 0 ? s.length : 1);
            if (!ended && time >= 1)
            {
                ended = true;
                if (s.onEnd != null)
                {
                    SendMessage(s.onEnd);
                }
            }
        }
    }

    /// <summary>
    /// A system that does not loop emits for 1 s after Play, then stops.
    /// </summary>
    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            public bool loop;
        }

        public MainModule main;
        public bool isEmitting;
        public bool isStopped = true;
        private float time;

        public void Play()
        {
            if (isStopped)
            {
                time = 0;
            }
            isEmitting = true;
            isStopped = false;
        }

        public void Stop()
        {
            isEmitting = false;
            isStopped = true;
        }

        // Sets the system to t seconds and pauses it there.
        public void Simulate(float t)
        {
            time = t;
            isEmitting = false;
            isStopped = false;
        }

        internal void advance()
        {
            if (!isEmitting)
            {
                return;
            }
            time += Time.deltaTime;
            if (!main.loop && time >= 1)
            {
                Stop();
            }
        }
    }
}
