// Stand-in for the game engine's Animator (parameters and a current state that only Play changes;
// the state machine is game data that the host plays) and the legacy Animation with its states.
// Engine advances both each frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";
        internal float stateTime;

        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0f;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public void SetTrigger(string name) => parameters[name] = true;

        /// <summary>Makes that the current state, from time 0.</summary>
        public void Play(string stateName)
        {
            state = stateName;
            stateTime = 0f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state, stateTime);
        public bool IsInTransition(int layerIndex) => false;
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state, float seconds)
        {
            this.state = state;
            normalizedTime = seconds;
        }

        /// <summary>Seconds in the state / 1 s.</summary>
        public float normalizedTime { get; }
        public bool IsName(string name) => state == name;
        public override string ToString() => state;
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();

        public AnimationClip clip;

        public void AddClip(AnimationClip clip, string newName) => states.Add(new AnimationState { name = newName, clip = clip });

        // The default clip's state gets weight 1, the others 0.
        public bool Play()
        {
            foreach (AnimationState s in states) s.weight = s.clip == clip ? 1f : 0f;
            return clip != null;
        }

        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
        public IEnumerator GetEnumerator() => states.GetEnumerator();
    }

    public class AnimationState
    {
        internal AnimationClip clip;

        public string name;
        public float weight;
        public float speed = 1f;
        public float normalizedTime;

        public static implicit operator bool(AnimationState s) => (object)s != null;
    }

    public class AnimationClip : Object { }
}
