// Stand-in for the Unity engine: the Animator with clips and states that the host sets up in
// place of the controller asset, legacy Animation, animation curves and the nav mesh agent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Host API: a method sent with SendMessage when its clip reaches the time.</summary>
    [Serializable]
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public object parameter;

        public AnimationEvent(float time, string functionName, object parameter = null)
        {
            this.time = time;
            this.functionName = functionName;
            this.parameter = parameter;
        }
    }

    [Serializable]
    public class AnimationClip
    {
        public string trigger;
        public float length;
        public AnimationEvent[] events;
    }

    [Serializable]
    public class AnimatorState
    {
        public StateMachineBehaviour behaviour;
        public Func<Animator, bool> condition;
        public string clip;
    }

    public struct AnimatorStateInfo { }

    [Serializable]
    public class StateMachineBehaviour
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        public List<AnimatorState> states = new List<AnimatorState>();
        [NonSerialized] Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] Dictionary<AnimationClip, float> playing = new Dictionary<AnimationClip, float>();
        [NonSerialized] AnimatorState current;

        /// <summary>Host API: a clip started by a trigger, with its animation events.</summary>
        public Animator AddClip(string trigger, float length, params AnimationEvent[] events)
        {
            clips.Add(new AnimationClip { trigger = trigger, length = length, events = events });
            return this;
        }

        /// <summary>Host API: a state, current while its condition is the first that holds; its
        /// clip, when named, plays over and over while it is current.</summary>
        public Animator AddState(StateMachineBehaviour behaviour, Func<Animator, bool> condition, string clip = null)
        {
            states.Add(new AnimatorState { behaviour = behaviour, condition = condition, clip = clip });
            return this;
        }

        /// <summary>Host API: the name of the state's behaviour, or "" when none.</summary>
        public string CurrentState => current?.behaviour?.GetType().Name ?? "";
        /// <summary>Host API: whether the clip of this trigger is playing.</summary>
        public bool IsPlaying(string trigger) => playing.Keys.Any(c => c.trigger == trigger);

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
        /// <summary>A clip keyed by the bool starts when it turns on.</summary>
        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            bools[name] = value;
            if (value && !was) Play(name);
        }
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        /// <summary>Starts the trigger's clip; a trigger set while its clip plays is ignored.</summary>
        public void SetTrigger(string name)
        {
            bools[name] = true;
            Play(name);
        }

        void Play(string name)
        {
            AnimationClip clip = clips.FirstOrDefault(c => c.trigger == name);
            if (clip != null && !playing.ContainsKey(clip)) playing[clip] = 0f;
        }

        internal void Tick()
        {
            foreach (var clip in playing.Keys.ToArray())
            {
                if (!playing.ContainsKey(clip)) continue;
                float before = playing[clip], after = before + Time.deltaTime;
                bool ends = after >= clip.length;
                playing[clip] = after;
                if (ends)
                {
                    playing.Remove(clip);
                    bools[clip.trigger] = false;
                }
                foreach (var e in clip.events.Where(e => e.time >= before && (e.time < after || ends)))
                    if (this && gameObject.activeInHierarchy) gameObject.SendMessage(e.functionName, e.parameter);
            }
            if (!this || !gameObject.activeInHierarchy) return;
            AnimatorState next = states.FirstOrDefault(s => s.condition(this));
            if (next != current)
            {
                current?.behaviour?.OnStateExit(this, default, 0);
                current = next;
                current?.behaviour?.OnStateEnter(this, default, 0);
            }
            current?.behaviour?.OnStateUpdate(this, default, 0);
            if (current?.clip != null) Play(current.clip);
        }
    }

    /// <summary>Legacy animation: remembers the clip last played.</summary>
    public class Animation : Behaviour
    {
        [NonSerialized] string last;

        public bool Play(string animation)
        {
            last = animation;
            return true;
        }

        public bool IsPlaying(string name) => last == name;
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        /// <summary>Linear between keys, held flat outside them.</summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks its object toward the destination on the ground plane at speed.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        [NonSerialized] Vector3? target;

        public Vector3 destination => target ?? transform.position;
        public float remainingDistance => target.HasValue ? Flat(target.Value - transform.position).magnitude : 0f;

        public bool SetDestination(Vector3 position)
        {
            target = position;
            return true;
        }

        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

        internal void Tick()
        {
            if (!target.HasValue) return;
            Vector3 way = Flat(target.Value - transform.position);
            float step = speed * Time.deltaTime;
            if (way.magnitude <= step)
            {
                transform.position += way;
                return;
            }
            transform.position += way.normalized * step;
            transform.rotation = Quaternion.LookRotation(way);
        }
    }
}
