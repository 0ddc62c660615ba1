// Stand-in for PlayMaker's state machine (the plug-in cannot be had): states, actions, events, transitions.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// Fsm holds named states and global transitions, and each FsmState holds actions and its own
    /// transitions. Event looks up the target state and marks it pending, and Run then exits the
    /// old state and enters the new one, repeating while a switch is pending and sending FINISHED
    /// once all actions of the entered state have finished. The _busy flag makes a call from inside
    /// an action only set _pending, so the outer Run makes that switch. FsmState.Enter binds action
    /// fields on first entry through Init, then calls OnEnter in order, stopping once Switching
    /// reports a change; Update calls OnUpdate on entered, unfinished actions.
    /// </summary>
    public class Fsm
    {
        private const string FinishedEvent = "FINISHED";
        /// <summary>
        /// Unlike PlayMaker, where the loop limit defaults to 1000 but can be overridden per FSM in
        /// its inspector, this stub fixes it at 1000 for every FSM.
        /// </summary>
        private const int MaxLoops = 1000;

        public string Name = "FSM";
        // The state entered when the FSM starts; the first added state unless set.
        public string StartState;
        public FsmVariables Variables = new FsmVariables();
        public PlayMakerFSM Owner;

        private List<FsmState> _states = new List<FsmState>();
        private Dictionary<string, string> _globalTransitions = new Dictionary<string, string>();
        private FsmState _activeState;
        private FsmState _pending;
        private bool _busy;
        private bool _started;

        public GameObject GameObject
        {
            get { return Owner != null ? Owner.gameObject : null; }
        }

        public FsmState ActiveState
        {
            get { return _activeState; }
        }

        public bool Started
        {
            get { return _started; }
        }

        public FsmState AddState(string name)
        {
            FsmState state = new FsmState(this, name);
            _states.Add(state);
            if (StartState == null)
            {
                StartState = name;
            }
            return state;
        }

        // A transition taken from whatever state is active.
        public void AddGlobalTransition(string eventName, string toState)
        {
            _globalTransitions[eventName] = toState;
        }

        public FsmState GetState(string name)
        {
            return _states.Find(s => s.Name == name);
        }

        public void Start()
        {
            Stop();
            _started = true;
            FsmState start = GetState(StartState);
            if (start == null)
            {
                Debug.LogError("FSM '" + Name + "' has no start state '" + StartState + "'");
                return;
            }
            _pending = start;
            if (!_busy)
            {
                Run(false);
            }
        }

        // Leaves the active state (its actions get OnExit) and stays stopped until Start.
        public void Stop()
        {
            _pending = null;
            FsmState old = _activeState;
            _activeState = null;
            if (old != null)
            {
                old.Exit();
            }
        }

        public void Update()
        {
            if (_activeState != null && !_busy)
            {
                Run(true);
            }
        }

        public void Event(FsmEvent fsmEvent)
        {
            if (fsmEvent != null)
            {
                Event(fsmEvent.Name);
            }
        }

        // Follows the active state's transition for the event (or a global one); an event with no
        // transition is ignored. Sent from inside an action, the switch happens when that action returns.
        public void Event(string eventName)
        {
            if (_activeState == null || string.IsNullOrEmpty(eventName))
            {
                return;
            }
            string to;
            if (!_activeState.Transitions.TryGetValue(eventName, out to) && !_globalTransitions.TryGetValue(eventName, out to))
            {
                return;
            }
            FsmState next = GetState(to);
            if (next == null)
            {
                Debug.LogError("FSM '" + Name + "': event '" + eventName + "' leads to missing state '" + to + "'");
                return;
            }
            _pending = next;
            if (!_busy)
            {
                Run(false);
            }
        }

        // Sends the event to every FSM in the scene.
        public void BroadcastEvent(string eventName, bool excludeSelf = false)
        {
            foreach (PlayMakerFSM fsm in UnityEngine.Object.FindObjectsOfType(typeof(PlayMakerFSM)))
            {
                if (!excludeSelf || fsm.Fsm != this)
                {
                    fsm.Fsm.Event(eventName);
                }
            }
        }

        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            if (ownerDefault == null)
            {
                return null;
            }
            return ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner ? GameObject : ownerDefault.GameObject.Value;
        }

        internal bool Switching(FsmState state)
        {
            return _pending != null || _activeState != state;
        }

        internal NamedVariable Bind(NamedVariable variable)
        {
            if (variable == null || !variable.UseVariable || string.IsNullOrEmpty(variable.Name))
            {
                return variable;
            }
            return Variables.Find(variable.GetType(), variable.Name) ?? FsmVariables.GlobalVariables.Find(variable.GetType(), variable.Name) ?? variable;
        }

        // Instantiate copies the whole graph, run state included: a clone starts afresh and binds
        // its variable fields again (a copied global would otherwise be the clone's own).
        internal void Renew(PlayMakerFSM owner)
        {
            Owner = owner;
            _activeState = null;
            _pending = null;
            _busy = false;
            _started = false;
            foreach (FsmState state in _states)
            {
                state.Renew();
            }
        }

        // Updates the active state if asked, then makes the switches that follow (pending events and
        // FINISHED when every action of the entered state has finished).
        private void Run(bool update)
        {
            _busy = true;
            try
            {
                if (update)
                {
                    _activeState.Update();
                }
                for (int loops = 0; ; loops++)
                {
                    if (_pending == null && _activeState != null && _activeState.AllFinished())
                    {
                        Event(FinishedEvent);
                    }
                    if (_pending == null)
                    {
                        break;
                    }
                    if (loops >= MaxLoops)
                    {
                        Debug.LogError("FSM '" + Name + "': loop count exceeded " + MaxLoops);
                        _pending = null;
                        break;
                    }
                    FsmState next = _pending;
                    _pending = null;
                    // Events sent while the old state exits are ignored.
                    FsmState old = _activeState;
                    _activeState = null;
                    if (old != null)
                    {
                        old.Exit();
                    }
                    _activeState = next;
                    next.Enter();
                }
            }
            finally
            {
                _busy = false;
            }
        }
    }

    public class FsmState
    {
        public readonly string Name;
        public FsmStateAction[] Actions = new FsmStateAction[0];
        // Event name -> state name.
        internal Dictionary<string, string> Transitions = new Dictionary<string, string>();

        private Fsm _fsm;
        private bool _bound;
        private bool _finishSent;

        internal FsmState(Fsm fsm, string name)
        {
            _fsm = fsm;
            Name = name;
        }

        // As the editor does: a new action gets Reset(), then the host sets its fields.
        public FsmState Add<T>(Action<T> set = null) where T : FsmStateAction, new()
        {
            T action = new T();
            action.Reset();
            if (set != null)
            {
                set(action);
            }
            return AddAction(action);
        }

        public FsmState AddAction(FsmStateAction action)
        {
            List<FsmStateAction> list = new List<FsmStateAction>(Actions);
            list.Add(action);
            Actions = list.ToArray();
            return this;
        }

        public FsmState AddTransition(string eventName, string toState)
        {
            Transitions[eventName] = toState;
            return this;
        }

        internal void Enter()
        {
            if (!_bound)
            {
                _bound = true;
                foreach (FsmStateAction action in Actions)
                {
                    action.Init(_fsm, this);
                }
            }
            _finishSent = false;
            foreach (FsmStateAction action in Actions)
            {
                action.Finished = false;
                action.Entered = false;
            }
            foreach (FsmStateAction action in Actions)
            {
                action.Entered = true;
                action.OnEnter();
                if (_fsm.Switching(this))
                {
                    return;
                }
            }
        }

        internal void Update()
        {
            foreach (FsmStateAction action in Actions)
            {
                if (action.Entered && !action.Finished)
                {
                    action.OnUpdate();
                    if (_fsm.Switching(this))
                    {
                        return;
                    }
                }
            }
        }

        internal void Exit()
        {
            foreach (FsmStateAction action in Actions)
            {
                if (action.Entered)
                {
                    action.Entered = false;
                    action.OnExit();
                }
            }
        }

        // True once per entry, when every action has finished (at once for a state without actions).
        internal bool AllFinished()
        {
            if (_finishSent)
            {
                return false;
            }
            foreach (FsmStateAction action in Actions)
            {
                if (!action.Finished)
                {
                    return false;
                }
            }
            _finishSent = true;
            return true;
        }

        internal void Renew()
        {
            _bound = false;
            _finishSent = false;
            foreach (FsmStateAction action in Actions)
            {
                action.Entered = false;
                action.Finished = false;
            }
        }
    }

    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; private set; }
        public FsmState State { get; private set; }
        public bool Finished { get; internal set; }
        internal bool Entered;

        public GameObject Owner
        {
            get { return Fsm != null ? Fsm.GameObject : null; }
        }

        public virtual void Reset()
        {
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnExit()
        {
        }

        public void Finish()
        {
            Finished = true;
        }

        public void LogError(string text)
        {
            Debug.LogError(Fsm.Name + " : " + State.Name + " : " + GetType().Name + " : " + text);
        }

        // What loading a saved FSM gives an action: public fields left null become empty (strings "",
        // arrays empty, variables and owner options fresh), and variable fields (an owner option's
        // object among them) bind to the FSM's (or global) variable of their name.
        internal void Init(Fsm fsm, FsmState state)
        {
            Fsm = fsm;
            State = state;
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = field.FieldType;
                object value = field.GetValue(this);
                if (type == typeof(string) && value == null)
                {
                    field.SetValue(this, "");
                }
                else if (type.IsArray)
                {
                    Array array = value == null ? Array.CreateInstance(type.GetElementType(), 0) : (Array)((Array)value).Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        if (array.GetValue(i) is NamedVariable)
                        {
                            array.SetValue(fsm.Bind((NamedVariable)array.GetValue(i)), i);
                        }
                    }
                    field.SetValue(this, array);
                }
                else if (typeof(NamedVariable).IsAssignableFrom(type) || type == typeof(FsmOwnerDefault))
                {
                    if (value == null)
                    {
                        field.SetValue(this, Activator.CreateInstance(type));
                    }
                    else if (value is NamedVariable)
                    {
                        field.SetValue(this, fsm.Bind((NamedVariable)value));
                    }
                    else
                    {
                        ((FsmOwnerDefault)value).GameObject = (FsmGameObject)fsm.Bind(((FsmOwnerDefault)value).GameObject);
                    }
                }
            }
        }
    }

    public class FsmEvent
    {
        private static Dictionary<string, FsmEvent> _events = new Dictionary<string, FsmEvent>();

        public readonly string Name;

        private FsmEvent(string name)
        {
            Name = name;
        }

        public static FsmEvent GetFsmEvent(string name)
        {
            FsmEvent fsmEvent;
            if (!_events.TryGetValue(name, out fsmEvent))
            {
                fsmEvent = new FsmEvent(name);
                _events[name] = fsmEvent;
            }
            return fsmEvent;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public enum OwnerDefaultOption
    {
        UseOwner,
        SpecifyGameObject
    }

    public class FsmOwnerDefault
    {
        public OwnerDefaultOption OwnerOption;
        public FsmGameObject GameObject = new FsmGameObject();
    }
}
