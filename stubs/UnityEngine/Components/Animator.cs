// Stand-in for UnityEngine.Animator, AnimatorStateInfo, AnimatorCullingMode and StateMachineBehaviour: a state machine
// driven by the controller data in the serialized fields (JSON), e.g.
//   "Layers": ["Base", "Face"],
//   "States": [ { "Name": "Idle", "Loop": true, "Transitions": [ { "Trigger": "Attack", "To": "Attack" },
//                                                          { "Bool": "IsMove", "Value": true, "To": "Walk" } ] },
//     { "Name": "Attack", "Length": 0.8, "Next": "Idle", "Behaviours": [ "AniStateBehaviour StateType=Battle_Attack" ],
//       "Events": [ { "Time": 0.4, "Function": "Attack1HitEvent", "Param": "" } ] },
//     { "Name": "Any", "Transitions": [ { "Trigger": "Damaged", "To": "Damaged" } ] } ]
// The first state of a layer is its default; "Any" holds transitions taken from every state of its layer; Length and
// event Time are seconds; Next "" stays; Behaviours are class names with optional Field=Value settings.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum AnimatorCullingMode
    {
        AlwaysAnimate = 0,
        CullUpdateTransforms = 1,
        CullCompletely = 2
    }

    public struct AnimatorStateInfo
    {
        private readonly string name;

        internal AnimatorStateInfo(string name, float length, float normalizedTime)
        {
            this.name = name;
            this.length = length;
            this.normalizedTime = normalizedTime;
        }

        public float length { get; }
        public float normalizedTime { get; }

        public bool IsName(string name)
        {
            return this.name != null && (this.name == name || name.EndsWith("." + this.name));
        }
    }

    public class StateMachineBehaviour : ScriptableObject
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
        [Serializable]
        public class StateEvent
        {
            public float Time;
            public string Function = "";
            public string Param = "";
        }

        [Serializable]
        public class Transition
        {
            public string Trigger = "";
            public string Bool = "";
            public bool Value = true;
            public string To = "";
        }

        [Serializable]
        public class State
        {
            public string Name = "";
            public float Length = 1f;
            public bool Loop;
            public string Next = "";
            public int Layer;
            public List<string> Behaviours = new List<string>();
            public List<StateEvent> Events = new List<StateEvent>();
            public List<Transition> Transitions = new List<Transition>();
        }

        // Runtime state lives outside the fields so that Instantiate copies only the controller data, as in Unity.
        private class Runtime
        {
            public readonly Dictionary<string, float> Floats = new Dictionary<string, float>();
            public readonly Dictionary<string, bool> Bools = new Dictionary<string, bool>();
            public readonly HashSet<string> Triggers = new HashSet<string>();
            public readonly Dictionary<int, float> Weights = new Dictionary<int, float>();
            public readonly Dictionary<State, List<StateMachineBehaviour>> Behaviours =
                new Dictionary<State, List<StateMachineBehaviour>>();
            public Playing[] Layers;
        }

        private class Playing
        {
            public State State;
            public float Time;
            public bool Entered;
            public bool Fresh;
            public State Pending;
            public float PendingTime;
        }

        [SerializeField]
        private List<string> Layers = new List<string>();
        [SerializeField]
        private List<State> States = new List<State>();
        private static readonly ConditionalWeakTable<Animator, Runtime> runtimes = new ConditionalWeakTable<Animator, Runtime>();

        private Runtime R
        {
            get { return runtimes.GetValue(this, a => new Runtime()); }
        }

        public float speed { get; set; } = 1f;
        /// <summary>
        /// The culling mode is only stored: this stub advances every enabled Animator each frame
        /// whatever the value, while Unity may stop or limit updates when the object is not
        /// visible.
        /// </summary>
        public AnimatorCullingMode cullingMode { get; set; }

        public bool hasBoundPlayables
        {
            get { return false; }
        }

        /// <summary>
        /// Any parameter name is accepted and stored; Unity logs a warning for a name the
        /// controller does not define.
        /// </summary>
        public void SetTrigger(string name)
        {
            R.Triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            R.Triggers.Remove(name);
        }

        public void SetBool(string name, bool value)
        {
            R.Bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return R.Bools.TryGetValue(name, out value) && value;
        }

        public void SetFloat(string name, float value)
        {
            R.Floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            return R.Floats.TryGetValue(name, out value) ? value : 0f;
        }

        public int GetLayerIndex(string layerName)
        {
            return Layers.IndexOf(layerName);
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            R.Weights[layerIndex] = weight;
        }

        public float GetLayerWeight(int layerIndex)
        {
            float weight;
            return R.Weights.TryGetValue(layerIndex, out weight) ? weight : layerIndex == 0 ? 1f : 0f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var playing = Layer(layerIndex);
            if (playing == null || playing.State == null)
            {
                return new AnimatorStateInfo(null, 0f, 0f);
            }
            return Info(playing);
        }

        // Takes effect at the animator's next update, as in Unity.
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            var state = States.Find(s => s.Name == stateName && s.Name != "Any" && (layer < 0 || s.Layer == layer));
            if (state == null && States.Count > 0)
            {
                Debug.Log("Animator.GotoState: State could not be found: " + stateName);
                return;
            }
            // With no states at all this stub builds a state of the requested name with the
            // default length of 1 and plays it; a Unity Animator without a controller has nothing
            // to play.
            if (state == null)
            {
                state = new State { Name = stateName, Layer = Math.Max(layer, 0) };
            }
            var playing = Layer(state.Layer);
            playing.Pending = state;
            playing.PendingTime = normalizedTime * state.Length;
        }

        private Playing Layer(int index)
        {
            var runtime = R;
            if (runtime.Layers == null)
            {
                int count = Math.Max(1, Layers.Count);
                States.ForEach(s => count = Math.Max(count, s.Layer + 1));
                runtime.Layers = new Playing[count];
                for (int i = 0; i < count; i++)
                {
                    runtime.Layers[i] = new Playing { State = States.Find(s => s.Layer == i && s.Name != "Any") };
                }
            }
            return index >= 0 && index < runtime.Layers.Length ? runtime.Layers[index] : null;
        }

        private static AnimatorStateInfo Info(Playing playing)
        {
            float length = playing.State.Length;
            // A looping state's time is reduced by its length on each pass in Advance, so
            // normalizedTime here stays under 1 on later loops, while Unity's keeps growing with
            // the count of completed loops in its integer part.
            return new AnimatorStateInfo(playing.State.Name, length, length > 0f ? playing.Time / length : 1f);
        }

        // Unity starts an enabled Animator afresh: default states, default parameters.
        private void OnEnable()
        {
            var runtime = R;
            runtime.Layers = null;
            runtime.Floats.Clear();
            runtime.Bools.Clear();
            runtime.Triggers.Clear();
            runtime.Weights.Clear();
        }

        private void Update()
        {
            Layer(0);
            var layers = R.Layers;
            float step = Time.deltaTime * speed;
            for (int i = 0; i < layers.Length && Alive() && layers == R.Layers; i++)
            {
                Advance(i, layers[i], step);
            }
        }

        private bool Alive()
        {
            return this != null && isActiveAndEnabled;
        }

        private void Advance(int index, Playing playing, float step)
        {
            if (playing.Pending != null)
            {
                var pending = playing.Pending;
                playing.Pending = null;
                Switch(index, playing, pending, playing.PendingTime);
            }
            else if (playing.State != null && !playing.Entered)
            {
                Switch(index, playing, playing.State, playing.Time);
            }
            if (playing.State == null || !Alive())
            {
                return;
            }
            var taken = FindTransition(playing);
            if (taken != null)
            {
                // The switch happens at once with no blend, and conditions are only triggers and
                // bools; Unity's transitions can also cross-fade, wait for an exit time or test
                // floats and ints.
                Switch(index, playing, taken, 0f);
            }
            float from = playing.Time;
            float to = from + step;
            bool fromStart = playing.Fresh;
            playing.Fresh = false;
            for (int guard = 0; guard < 16 && Alive() && playing.State != null; guard++)
            {
                var state = playing.State;
                float end = state.Length;
                RaiseEvents(state, from, Math.Min(to, end), fromStart);
                fromStart = true;
                if (!Alive() || playing.State != state)
                {
                    return;
                }
                if (to < end || end <= 0f && state.Next == "" && !state.Loop)
                {
                    playing.Time = to;
                    break;
                }
                if (state.Loop)
                {
                    to -= end;
                    from = 0f;
                    playing.Time = to;
                    continue;
                }
                var next = state.Next == "" ? null : States.Find(s => s.Name == state.Next && s.Layer == state.Layer);
                if (next == null)
                {
                    playing.Time = to;
                    break;
                }
                to -= end;
                from = 0f;
                Switch(index, playing, next, 0f);
                playing.Fresh = false;
            }
            if (Alive() && playing.State != null)
            {
                Call(playing, index, (b, info) => b.OnStateUpdate(this, info, index));
            }
        }

        private State FindTransition(Playing playing)
        {
            var candidates = States.FindAll(s => s.Layer == playing.State.Layer && s.Name == "Any");
            candidates.Add(playing.State);
            foreach (var state in candidates)
            {
                foreach (var transition in state.Transitions)
                {
                    if (transition.To == playing.State.Name || !Holds(transition))
                    {
                        continue;
                    }
                    var target = States.Find(s => s.Name == transition.To && s.Layer == state.Layer);
                    if (target != null)
                    {
                        R.Triggers.Remove(transition.Trigger);
                        return target;
                    }
                }
            }
            return null;
        }

        private bool Holds(Transition transition)
        {
            if (transition.Trigger == "" && transition.Bool == "")
            {
                return false;
            }
            return (transition.Trigger == "" || R.Triggers.Contains(transition.Trigger))
                && (transition.Bool == "" || GetBool(transition.Bool) == transition.Value);
        }

        private void Switch(int index, Playing playing, State state, float time)
        {
            if (playing.Entered)
            {
                Call(playing, index, (b, info) => b.OnStateExit(this, info, index));
            }
            playing.State = state;
            playing.Time = time;
            playing.Entered = true;
            playing.Fresh = true;
            Call(playing, index, (b, info) => b.OnStateEnter(this, info, index));
        }

        private void Call(Playing playing, int index, Action<StateMachineBehaviour, AnimatorStateInfo> call)
        {
            var state = playing.State;
            if (state.Behaviours.Count == 0)
            {
                return;
            }
            List<StateMachineBehaviour> instances;
            if (!R.Behaviours.TryGetValue(state, out instances))
            {
                instances = state.Behaviours.ConvertAll(CreateBehaviour);
                R.Behaviours[state] = instances;
            }
            var info = Info(playing);
            foreach (var behaviour in instances)
            {
                if (behaviour != null && Alive())
                {
                    try
                    {
                        call(behaviour, info);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        private static StateMachineBehaviour CreateBehaviour(string spec)
        {
            var parts = spec.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var type = JsonSpec.FindType(parts[0], typeof(StateMachineBehaviour));
            if (type == null)
            {
                Debug.LogError("Animator: no StateMachineBehaviour class " + parts[0]);
                return null;
            }
            var behaviour = (StateMachineBehaviour)Activator.CreateInstance(type);
            behaviour.name = parts[0];
            for (int i = 1; i < parts.Length; i++)
            {
                var pair = parts[i].Split('=');
                var field = type.GetField(pair[0], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic);
                if (field != null && pair.Length == 2)
                {
                    field.SetValue(behaviour, Convert(pair[1], field.FieldType));
                }
            }
            return behaviour;
        }

        private static object Convert(string text, Type type)
        {
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            if (type == typeof(string))
            {
                return text;
            }
            return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        // Animation events: each event with from < Time <= to (from 0 inclusive on a state's start) calls the method of that
        // name on the MonoBehaviours of this GameObject, with Param converted to the method's parameter type.
        private void RaiseEvents(State state, float from, float to, bool fromStart)
        {
            foreach (var ev in state.Events.ToArray())
            {
                if ((ev.Time > from || fromStart && ev.Time == from) && ev.Time <= to && Alive())
                {
                    SendEvent(ev);
                }
            }
        }

        private void SendEvent(StateEvent ev)
        {
            bool received = false;
            foreach (var receiver in gameObject.GetComponents<MonoBehaviour>())
            {
                var method = Messages.Find(receiver.GetType(), ev.Function);
                if (method == null)
                {
                    continue;
                }
                var parameters = method.GetParameters();
                // Param is always a string converted to the parameter's type; Unity's
                // AnimationEvent carries separate float, int, string and object values and can
                // also pass the AnimationEvent itself.
                object arg = parameters.Length == 1 && ev.Param != "" ? Convert(ev.Param, parameters[0].ParameterType) : null;
                Messages.Call(receiver, ev.Function, arg, arg != null);
                received = true;
            }
            if (!received)
            {
                Debug.LogError("AnimationEvent '" + ev.Function + "' has no receiver!");
            }
        }
    }
}
