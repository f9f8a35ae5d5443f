// Stand-in for the Unity engine: clips that play for a time (legacy Animation) and an Animator whose
// bool parameters lead into timed states. Nothing moves on screen.
using System.Collections.Generic;

namespace UnityEngine {
    public enum WrapMode { Default = 0, Once = 1 }

    public class AnimationState {
        public string name;
        public float speed = 1;
        public WrapMode wrapMode;
        internal float clipLength = 1, started;
        public float length { get { return clipLength; } }
    }

    // A clip asked for by name exists: 1 s long at speed 1 unless the prefab says otherwise. A clip
    // played with WrapMode.Once plays for length / speed seconds of scaled time.
    public class Animation : Behaviour {
        internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        internal string defaultClip;
        AnimationState playing;

        public AnimationState this[string name] {
            get {
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }
        public bool Play() { return defaultClip != null && Play(defaultClip); }
        public bool Play(string animation) {
            playing = this[animation];
            playing.started = Time.time;
            return true;
        }
        public void Stop() { playing = null; }
        public bool isPlaying {
            get { return playing != null && (playing.wrapMode != WrapMode.Once || Time.time < playing.started + playing.length / playing.speed); }
        }

        internal override void OnCloned() {
            Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
            foreach (KeyValuePair<string, AnimationState> pair in states)
                copy[pair.Key] = new AnimationState { name = pair.Value.name, speed = pair.Value.speed, wrapMode = pair.Value.wrapMode, clipLength = pair.Value.clipLength };
            states = copy;
            playing = null;
        }
    }

    public struct AnimatorStateInfo {
        public int nameHash;
    }

    // The prefab maps bool parameters to states, in priority order. A state entered from a set
    // parameter lasts 1 s of animator time; then IsInTransition(0) is true for one frame and the
    // next state is the first mapped parameter still set, else the default state.
    public class Animator : Behaviour {
        internal List<KeyValuePair<string, string>> map = new List<KeyValuePair<string, string>>();
        internal string defaultState = "Base Layer.Run";
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state;
        float timeInState;
        bool transition;

        public float speed = 1;

        public void SetBool(string name, bool value) { bools[name] = value; }
        bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public bool IsInTransition(int layerIndex) { return transition; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { nameHash = StringToHash(current) }; }
        internal string current { get { return state ?? defaultState; } }

        public static int StringToHash(string name) {
            unchecked {
                int hash = (int)2166136261;
                foreach (char c in name) hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        string Next() {
            foreach (KeyValuePair<string, string> pair in map) if (GetBool(pair.Key)) return pair.Value;
            return defaultState;
        }

        internal void Step(float deltaTime) {
            if (transition || current == defaultState) {
                string next = Next();
                if (transition || next != current) timeInState = 0;
                transition = false;
                state = next;
                return;
            }
            timeInState += deltaTime * speed;
            if (timeInState >= 1) transition = true;
        }

        internal override void OnCloned() {
            map = new List<KeyValuePair<string, string>>(map);
            bools = new Dictionary<string, bool>();
            state = null;
        }
    }
}
