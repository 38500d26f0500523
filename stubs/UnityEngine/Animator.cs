// Stand-in for Unity's Animator: parameters, states with lengths, clip events and transitions registered as data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public float frameRate = 30f;
        public bool legacy;
    }

    public enum AnimatorCullingMode
    {
        AlwaysAnimate = 0,
        CullUpdateTransforms = 1,
        CullCompletely = 2
    }

    public enum AnimatorUpdateMode
    {
        Normal = 0,
        AnimatePhysics = 1,
        UnscaledTime = 2
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        internal float time;
        internal float stateLength;
        internal float stateSpeed;

        public bool IsName(string n)
        {
            return name != null && (n == name || n == "Base Layer." + name);
        }

        public bool IsTag(string tag)
        {
            return false;
        }

        public float normalizedTime
        {
            get { return stateLength > 0f ? time / stateLength : 0f; }
        }

        public float length
        {
            get { return stateLength; }
        }

        public float speed
        {
            get { return stateSpeed; }
        }

        public float speedMultiplier
        {
            get { return 1f; }
        }

        public bool loop
        {
            get { return false; }
        }

        public int shortNameHash
        {
            get { return Animator.StringToHash(name ?? ""); }
        }

        public int nameHash
        {
            get { return fullPathHash; }
        }

        public int fullPathHash
        {
            get { return Animator.StringToHash("Base Layer." + (name ?? "")); }
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Behaviour
    {
        private class ClipEvent
        {
            public float time;
            public string method;
            public object arg;
        }

        private class StateData
        {
            public float length = 1f;
            public List<ClipEvent> events = new List<ClipEvent>();
            public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        }

        private class Transition
        {
            public string parameter;
            public object value;
            public string state;
        }

        public RuntimeAnimatorController runtimeAnimatorController;
        public bool applyRootMotion;
        public AnimatorCullingMode cullingMode;
        public AnimatorUpdateMode updateMode;
        public bool keepAnimatorControllerStateOnDisable;
        private float speedValue = 1f;
        private Dictionary<string, StateData> states = new Dictionary<string, StateData>();
        private List<Transition> transitions = new List<Transition>();
        private Dictionary<string, object> parameters = new Dictionary<string, object>();
        private HashSet<string> triggers = new HashSet<string>();
        private string current;
        private float stateTime;
        private float layerWeight = 1f;

        public float speed
        {
            get { return speedValue; }
            set { speedValue = value; }
        }

        // Non-Unity: the state now playing (null before the first Play).
        public string CurrentState
        {
            get { return current; }
        }

        public bool isInitialized
        {
            get { return true; }
        }

        public int layerCount
        {
            get { return 1; }
        }

        public bool hasBoundPlayables
        {
            get { return current != null; }
        }

        internal override void OnCloned(Object source, Dictionary<Object, Object> map)
        {
            Animator src = (Animator)source;
            speedValue = src.speedValue;
            transitions = src.transitions;
            states = new Dictionary<string, StateData>();
            foreach (KeyValuePair<string, StateData> kv in src.states)
            {
                StateData copy = new StateData();
                copy.length = kv.Value.length;
                copy.events = kv.Value.events;
                foreach (StateMachineBehaviour b in kv.Value.behaviours)
                {
                    copy.behaviours.Add(Object.Instantiate(b));
                }
                states[kv.Key] = copy;
            }
            parameters = new Dictionary<string, object>(src.parameters);
        }

        private StateData State(string state)
        {
            StateData d;
            if (!states.TryGetValue(state, out d))
            {
                d = new StateData();
                states[state] = d;
            }
            return d;
        }

        // ---- non-Unity set-up (what the controller asset and clips would hold) ----

        public void AddClipEvent(string state, float time, string method, object arg = null)
        {
            ClipEvent e = new ClipEvent();
            e.time = time;
            e.method = method;
            e.arg = arg;
            StateData d = State(state);
            d.events.Add(e);
            d.events.Sort((a, b) => a.time.CompareTo(b.time));
        }

        public void SetStateLength(string state, float seconds)
        {
            State(state).length = seconds;
        }

        public void AddTransition(string parameter, object value, string state)
        {
            Transition t = new Transition();
            t.parameter = parameter;
            t.value = value;
            t.state = state;
            transitions.Add(t);
        }

        public void AddBehaviour(string state, StateMachineBehaviour behaviour)
        {
            State(state).behaviours.Add(behaviour);
        }

        // ---- playing ----

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name)
                {
                    h = (h ^ c) * 16777619;
                }
                return h;
            }
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer)
        {
            Play(stateName, layer, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (stateName != null && stateName.StartsWith("Base Layer."))
            {
                stateName = stateName.Substring("Base Layer.".Length);
            }
            if (stateName == current && float.IsNegativeInfinity(normalizedTime))
            {
                return;
            }
            string old = current;
            if (old != null)
            {
                AnimatorStateInfo oldInfo = GetCurrentAnimatorStateInfo(0);
                foreach (StateMachineBehaviour b in State(old).behaviours.ToArray())
                {
                    CallBehaviour(() => b.OnStateExit(this, oldInfo, 0));
                }
            }
            StateData d = State(stateName);
            current = stateName;
            stateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * d.length;
            firedUpTo = stateTime;
            AnimatorStateInfo info = GetCurrentAnimatorStateInfo(0);
            foreach (StateMachineBehaviour b in d.behaviours.ToArray())
            {
                CallBehaviour(() => b.OnStateEnter(this, info, 0));
            }
        }

        public void Play(int stateNameHash)
        {
            foreach (string s in states.Keys)
            {
                if (StringToHash(s) == stateNameHash)
                {
                    Play(s);
                    return;
                }
            }
        }

        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = 0f)
        {
            Play(stateName, layer, State(stateName).length > 0f ? fixedTime / State(stateName).length : 0f);
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            Play(stateName);
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer)
        {
            Play(stateName, layer);
        }

        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration)
        {
            Play(stateName);
        }

        private float firedUpTo;

        private void CallBehaviour(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Engine.Report(e);
            }
        }

        internal override void EngineUpdate()
        {
            Update(Time.deltaTime);
        }

        // As in Unity, a disabled Animator (or one on a deactivated object) starts over from no state
        // when enabled again, so Play of the state it was in plays that clip anew.
        private void OnDisable()
        {
            if (!keepAnimatorControllerStateOnDisable)
            {
                current = null;
                stateTime = 0f;
                firedUpTo = 0f;
            }
        }

        // Advances the current state by deltaTime (times speed), firing the clip events passed.
        public void Update(float deltaTime)
        {
            if (current == null)
            {
                return;
            }
            string state = current;
            StateData d = State(state);
            stateTime += deltaTime * speedValue;
            foreach (ClipEvent e in d.events.ToArray())
            {
                if (current != state || destroyed || !enabled)
                {
                    return;
                }
                if (e.time >= firedUpTo && e.time < stateTime)
                {
                    firedUpTo = e.time + 1e-6f;
                    gameObject.SendMessage(e.method, e.arg, SendMessageOptions.RequireReceiver);
                }
            }
            if (current != state || destroyed)
            {
                return;
            }
            firedUpTo = Math.Max(firedUpTo, stateTime);
            AnimatorStateInfo info = GetCurrentAnimatorStateInfo(0);
            foreach (StateMachineBehaviour b in d.behaviours.ToArray())
            {
                CallBehaviour(() => b.OnStateUpdate(this, info, 0));
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.name = current;
            info.time = stateTime;
            info.stateLength = current == null ? 0f : State(current).length;
            info.stateSpeed = speedValue;
            return info;
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }

        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        public bool HasState(int layerIndex, int stateID)
        {
            foreach (string s in states.Keys)
            {
                if (StringToHash(s) == stateID || StringToHash("Base Layer." + s) == stateID)
                {
                    return true;
                }
            }
            return false;
        }

        // ---- parameters ----

        private void Changed(string name, object value)
        {
            foreach (Transition t in transitions.ToArray())
            {
                if (t.parameter != name || t.state == current)
                {
                    continue;
                }
                bool match;
                if (value == null)
                {
                    match = t.value == null;
                }
                else if (t.value == null)
                {
                    match = false;
                }
                else if (value is bool || t.value is bool)
                {
                    match = value.Equals(t.value);
                }
                else
                {
                    match = Convert.ToDouble(value) == Convert.ToDouble(t.value);
                }
                if (match)
                {
                    if (value == null)
                    {
                        triggers.Remove(name);
                    }
                    Play(t.state);
                    return;
                }
            }
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            Changed(name, null);
        }

        public void SetTrigger(int id)
        {
            SetTrigger(NameOf(id));
        }

        public void ResetTrigger(string name)
        {
            triggers.Remove(name);
        }

        public void ResetTrigger(int id)
        {
            ResetTrigger(NameOf(id));
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
            Changed(name, value);
        }

        public void SetBool(int id, bool value)
        {
            SetBool(NameOf(id), value);
        }

        public bool GetBool(string name)
        {
            object v;
            if (parameters.TryGetValue(name, out v) && v is bool)
            {
                return (bool)v;
            }
            return triggers.Contains(name);
        }

        public bool GetBool(int id)
        {
            return GetBool(NameOf(id));
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
            Changed(name, value);
        }

        public void SetInteger(int id, int value)
        {
            SetInteger(NameOf(id), value);
        }

        public int GetInteger(string name)
        {
            object v;
            return parameters.TryGetValue(name, out v) && v is int ? (int)v : 0;
        }

        public int GetInteger(int id)
        {
            return GetInteger(NameOf(id));
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
            Changed(name, value);
        }

        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            SetFloat(name, value);
        }

        public void SetFloat(int id, float value)
        {
            SetFloat(NameOf(id), value);
        }

        public float GetFloat(string name)
        {
            object v;
            return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f;
        }

        public float GetFloat(int id)
        {
            return GetFloat(NameOf(id));
        }

        private string NameOf(int id)
        {
            foreach (string s in parameters.Keys)
            {
                if (StringToHash(s) == id)
                {
                    return s;
                }
            }
            foreach (Transition t in transitions)
            {
                if (StringToHash(t.parameter) == id)
                {
                    return t.parameter;
                }
            }
            return "#" + id;
        }

        public float GetLayerWeight(int layerIndex)
        {
            return layerWeight;
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            layerWeight = weight;
        }

        public int GetLayerIndex(string layerName)
        {
            return layerName == "Base Layer" ? 0 : -1;
        }

        // Playback of recorded frames is an editor tool; there is no recording, so nothing to stop.
        public void StopPlayback()
        {
        }

        public void StartPlayback()
        {
        }

        public void Rebind()
        {
            parameters.Clear();
            triggers.Clear();
            current = null;
            stateTime = 0f;
            firedUpTo = 0f;
        }
    }

}
