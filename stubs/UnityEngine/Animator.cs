// Stand-in for Unity's Animator: parameters and states; what the controller and its clips hold is registered
// as data: clip events, a clip's curve on an object's active state, state lengths with exit-time transitions,
// and parameter transitions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        /// <summary>
        /// This stub's Animator never calls OnStateEnter or OnStateExit, unlike Unity, which calls
        /// them as a state is entered and left.
        /// </summary>
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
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
            public GameObject target;
        }

        private class StateData
        {
            public float length = 1f;
            public string next;
            public List<ClipEvent> events = new List<ClipEvent>();
        }

        private class Transition
        {
            public string parameter;
            public object value;
            public string state;
        }

        private float speedValue = 1f;
        private Dictionary<string, StateData> states = new Dictionary<string, StateData>();
        private List<Transition> transitions = new List<Transition>();
        private Dictionary<string, object> parameters = new Dictionary<string, object>();
        private HashSet<string> triggers = new HashSet<string>();
        private string current;
        private float stateTime;

        public float speed
        {
            get { return speedValue; }
            set { speedValue = value; }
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
                copy.next = kv.Value.next;
                copy.events = kv.Value.events;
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
            AddEvent(state, time, method, arg, null);
        }

        // A curve of the state's clip on target's active state (m_IsActive): at time it is shown or hidden.
        public void AddClipActive(string state, float time, GameObject target, bool active)
        {
            AddEvent(state, time, null, active, target);
        }

        private void AddEvent(string state, float time, string method, object arg, GameObject target)
        {
            ClipEvent e = new ClipEvent();
            e.time = time;
            e.method = method;
            e.arg = arg;
            e.target = target;
            StateData d = State(state);
            d.events.Add(e);
            d.events.Sort((a, b) => a.time.CompareTo(b.time));
        }

        // When the state's clip (length seconds) ends, the state machine goes on to next (an exit-time transition).
        public void AddExit(string state, float length, string next)
        {
            StateData d = State(state);
            d.length = length;
            d.next = next;
        }

        public void AddTransition(string parameter, object value, string state)
        {
            Transition t = new Transition();
            t.parameter = parameter;
            t.value = value;
            t.state = state;
            transitions.Add(t);
        }

        // ---- playing ----

        public void Play(string stateName)
        {
            if (stateName == current)
            {
                return;
            }
            current = stateName;
            stateTime = 0f;
            firedUpTo = 0f;
        }

        private float firedUpTo;

        internal override void EngineUpdate()
        {
            Update(Time.deltaTime);
        }

        // As in Unity, a disabled Animator (or one on a deactivated object) starts over from no state
        // when enabled again, so Play of the state it was in plays that clip anew.
        private void OnDisable()
        {
            current = null;
            stateTime = 0f;
            firedUpTo = 0f;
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
                    if (e.target != null) e.target.SetActive((bool)e.arg);
                    else gameObject.SendMessage(e.method, e.arg, SendMessageOptions.RequireReceiver);
                }
            }
            if (current != state || destroyed)
            {
                return;
            }
            // A state with no exit keeps its time growing, so its events never fire again. Every
            // clip acts as non-looping here, unlike Unity, where a looping clip fires its events
            // on each loop.
            firedUpTo = Math.Max(firedUpTo, stateTime);
            if (d.next != null && stateTime >= d.length)
            {
                Play(d.next);
            }
        }

        // ---- parameters ----

        private void Changed(string name, object value)
        {
            // Transitions are tried only at the moment a parameter is set, from whatever state is
            // current, and switch at once. In Unity they are checked every frame, only from the
            // states they leave, and can blend over a duration.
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

        public void SetBool(string name, bool value)
        {
            // A name the controller never declared is simply stored here, unlike Unity, which logs
            // a warning that the parameter does not exist.
            parameters[name] = value;
            Changed(name, value);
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

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
            Changed(name, value);
        }

        public int GetInteger(string name)
        {
            object v;
            return parameters.TryGetValue(name, out v) && v is int ? (int)v : 0;
        }

        // Playback of recorded frames is an editor tool; there is no recording, so nothing to stop.
        public void StopPlayback()
        {
        }
    }

}
