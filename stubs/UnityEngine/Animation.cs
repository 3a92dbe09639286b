// Stand-in for the Unity engine (UnityEngine): animation. No clip is drawn: the Animator keeps its parameters and
// follows a small rule table the host gives it in place of the controller asset (state tags and animation events
// after a delay); the legacy Animation plays the clip the host gives it (its length and whether it leaves the object
// active); AnimationCurve evaluates its keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal = 0, UnscaledTime = 2 }

    /// <summary>The current state of an Animator layer: only its tag is known.</summary>
    public struct AnimatorStateInfo
    {
        internal string m_tag;

        public bool IsTag(string tag) { return m_tag == tag; }
    }

    /// <summary>
    /// Parameters set and read back. The controller asset is host data: rules added with AddRule say what a parameter
    /// change does (the current state tag, then an animation event sent after a delay). Timers run in game time, or in
    /// real time with UnscaledTime, and only while the Animator is enabled. Enabling it starts over from the default
    /// state, as Unity rebinds an Animator: parameters, tag, layer weights and timers are cleared.
    /// </summary>
    public sealed class Animator : Behaviour
    {
        [Serializable]
        class Rule
        {
            public string parameter;
            public object value;
            public string stateTag;
            public float delay;
            public string message;
            public object messageArgument;
        }

        class Pending
        {
            public float remaining;
            public string message;
            public object argument;
        }

        List<Rule> m_rules = new List<Rule>();
        [NonSerialized] Dictionary<int, object> m_parameters = new Dictionary<int, object>();
        [NonSerialized] Dictionary<int, float> m_layerWeights = new Dictionary<int, float>();
        [NonSerialized] List<Pending> m_pending = new List<Pending>();
        [NonSerialized] string m_stateTag;

        public AnimatorUpdateMode updateMode { get; set; }
        public float speed { get; set; } = 1f;

        #region Host API

        /// <summary>
        /// Not Unity API: when the parameter is set to value (a trigger: whenever set; a null value: any value; a null
        /// parameter: whenever the Animator is enabled), the current state tag becomes stateTag (unless null), and after
        /// delay seconds message is sent to this GameObject with messageArgument (unless message is null).
        /// </summary>
        public void AddRule(string parameter, object value, string stateTag, float delay, string message, object messageArgument = null)
        {
            m_rules.Add(new Rule { parameter = parameter, value = value, stateTag = stateTag, delay = delay, message = message, messageArgument = messageArgument });
        }

        #endregion

        #region Parameters

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return (int)h;
            }
        }

        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { return Get<bool>(id); }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) { Set(id, value, false); }

        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
        public void SetFloat(int id, float value) { Set(id, value, false); }

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { Set(id, true, true); }

        T Get<T>(int id)
        {
            object v;
            return m_parameters.TryGetValue(id, out v) && v is T ? (T)v : default(T);
        }

        /// <summary>Stores the value; on a live Animator a change from the old (or default) value, or any set of a trigger, fires the matching rules.</summary>
        void Set(int id, object value, bool trigger)
        {
            object old;
            if (!m_parameters.TryGetValue(id, out old)) old = Activator.CreateInstance(value.GetType());
            bool changed = !Equals(old, value);
            m_parameters[id] = value;
            if (!m_live || (!changed && !trigger)) return;
            bool fired = false;
            foreach (Rule rule in m_rules.ToArray())
                if (rule.parameter != null && StringToHash(rule.parameter) == id && (trigger || Matches(rule.value, value)))
                {
                    Fire(rule);
                    fired = true;
                }
            if (trigger && fired) m_parameters[id] = false;
        }

        static bool Matches(object wanted, object value)
        {
            if (wanted == null || Equals(wanted, value)) return true;
            if (wanted is bool || value is bool || !(wanted is IConvertible) || !(value is IConvertible)) return false;
            try { return Convert.ToDouble(wanted) == Convert.ToDouble(value); }
            catch (Exception) { return false; }
        }

        void Fire(Rule rule)
        {
            if (rule.stateTag != null) m_stateTag = rule.stateTag;
            if (rule.message != null) m_pending.Add(new Pending { remaining = rule.delay, message = rule.message, argument = rule.messageArgument });
        }

        #endregion

        #region Layers and states

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { m_tag = layerIndex == 0 ? m_stateTag : null };
        }

        public void SetLayerWeight(int layerIndex, float weight) { m_layerWeights[layerIndex] = weight; }

        #endregion

        #region Engine

        internal override void EngineEnable()
        {
            m_parameters.Clear();
            m_layerWeights.Clear();
            m_pending.Clear();
            m_stateTag = null;
            foreach (Rule rule in m_rules.ToArray())
                if (rule.parameter == null) Fire(rule);
        }

        internal override void EngineDisable() { m_pending.Clear(); }

        /// <summary>Counts down the pending animation events and sends the due ones.</summary>
        internal void Step()
        {
            float dt = (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * speed;
            foreach (Pending p in m_pending.ToArray())
            {
                if (!m_live) return;
                if (!m_pending.Contains(p)) continue;
                p.remaining -= dt;
                if (p.remaining > 0) continue;
                m_pending.Remove(p);
                Engine.SendMessage(m_gameObject, p.message, p.argument);
            }
        }

        #endregion
    }

    public static partial class Engine
    {
        static partial void StepAnimators()
        {
            foreach (Animator a in Live<Animator>())
                if (a.m_live) a.Step();
            foreach (Animation a in Live<Animation>())
                if (a.m_live) a.Step();
        }
    }

    /// <summary>
    /// The legacy animation component. Its clip is host data (SetClip): Play runs it for its length in game time while
    /// enabled; at its end the object is left active or not as the clip leaves it. Without a clip Play plays nothing.
    /// </summary>
    public sealed class Animation : Behaviour
    {
        [Serializable]
        class Clip
        {
            public float length;
            public bool activeAtEnd;
        }

        Clip m_clip;
        [NonSerialized] bool m_playing;
        [NonSerialized] float m_time;

        /// <summary>Not Unity API: the clip Play runs, as the asset would hold it.</summary>
        public void SetClip(float length, bool activeAtEnd)
        {
            m_clip = new Clip { length = length, activeAtEnd = activeAtEnd };
        }

        public bool Play()
        {
            if (m_clip == null) return false;
            m_playing = true;
            m_time = 0;
            return true;
        }

        internal void Step()
        {
            if (!m_playing) return;
            m_time += Time.deltaTime;
            if (m_time < m_clip.length) return;
            m_playing = false;
            if (!m_clip.activeAtEnd) m_gameObject.SetActive(false);
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public Keyframe(float time, float value) : this(time, value, 0, 0) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }

        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    /// <summary>Keys evaluated as Hermite segments with their tangents, held flat outside the first and last key.</summary>
    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] m_keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_keys = (Keyframe[])keys.Clone();
            Array.Sort(m_keys, (a, b) => a.time.CompareTo(b.time));
        }

        /// <summary>A copy of the keys, ordered by time.</summary>
        public Keyframe[] keys
        {
            get { return (Keyframe[])m_keys.Clone(); }
            set
            {
                m_keys = (Keyframe[])value.Clone();
                Array.Sort(m_keys, (a, b) => a.time.CompareTo(b.time));
            }
        }

        public int length { get { return m_keys.Length; } }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0;
            return new AnimationCurve(new Keyframe(timeStart, valueStart, slope, slope), new Keyframe(timeEnd, valueEnd, slope, slope));
        }

        /// <summary>Replaces the key at index and returns where it lands once the keys are ordered again.</summary>
        public int MoveKey(int index, Keyframe key)
        {
            m_keys[index] = key;
            keys = m_keys;
            return Array.IndexOf(m_keys, key);
        }

        public float Evaluate(float time)
        {
            int n = m_keys.Length;
            if (n == 0) return 0;
            if (time <= m_keys[0].time) return m_keys[0].value;
            if (time >= m_keys[n - 1].time) return m_keys[n - 1].value;
            int i = 1;
            while (m_keys[i].time < time) i++;
            Keyframe a = m_keys[i - 1], b = m_keys[i];
            float dt = b.time - a.time;
            if (dt <= 0 || float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
                 + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
        }
    }
}
