// Stand-in for PlayMaker's PlayMakerFSM component (the plug-in cannot be had): runs one Fsm on its GameObject.
//
// The host builds an FSM in code, as the editor would:
//   var pm = go.AddComponent<PlayMakerFSM>();
//   pm.FsmName = "Main";                                        // same as pm.Fsm.Name, default "FSM"
//   pm.FsmVariables.Add(new FsmBool("done"), new FsmInt("count") { Value = 3 });
//   FsmVariables.GlobalVariables.Add(new FsmBool("00Sys_isESCBlocked"));   // the globals asset
//   pm.Fsm.AddState("Start")                                    // the first state added is the start state
//       .Add<SomeAction>(a => { a.flag = new FsmBool("done"); a.time = 1f; })   // new, Reset(), then set
//       .AddTransition("FINISHED", "Next");
//   pm.Fsm.AddState("Next").AddTransition("GO", "Start");
//   pm.Fsm.AddGlobalTransition("Global_MGSkip", "Next");       // taken from any state
//   pm.Fsm.StartState = "Start";                                // optional
// A variable field named in code (new FsmBool("done")) binds to the FSM's variable of that name, else
// the global one, when its state is first entered. PlayMakerFSM.Start enters the start state;
// pm.Fsm.Start() (re)starts it at once. Events: pm.Fsm.Event("GO") or pm.SendEvent("GO"),
// PlayMakerFSM.BroadcastEvent("GO") to every FSM.
// Disabling the component stops the FSM; enabling it again restarts it in the start state.
// A clone (Instantiate copies the graph) starts afresh in its start state.
using UnityEngine;
using HutongGames.PlayMaker;

public class PlayMakerFSM : MonoBehaviour
{
    [SerializeField]
    private Fsm fsm;

    public PlayMakerFSM()
    {
        fsm = new Fsm();
        fsm.Owner = this;
    }

    public Fsm Fsm
    {
        get { return fsm; }
    }

    public string FsmName
    {
        get { return fsm.Name; }
        set { fsm.Name = value; }
    }

    public FsmVariables FsmVariables
    {
        get { return fsm.Variables; }
    }

    public string ActiveStateName
    {
        get { return fsm.ActiveState != null ? fsm.ActiveState.Name : ""; }
    }

    public bool Active
    {
        get { return enabled && fsm.ActiveState != null; }
    }

    public void SendEvent(string eventName)
    {
        fsm.Event(eventName);
    }

    public static void BroadcastEvent(string eventName)
    {
        foreach (PlayMakerFSM pm in Object.FindObjectsOfType(typeof(PlayMakerFSM)))
        {
            pm.Fsm.Event(eventName);
        }
    }

    private void Awake()
    {
        fsm.Renew(this);
    }

    private void OnEnable()
    {
        if (fsm.Started && fsm.ActiveState == null)
        {
            fsm.Start();
        }
    }

    private void Start()
    {
        if (!fsm.Started)
        {
            fsm.Start();
        }
    }

    private void Update()
    {
        fsm.Update();
    }

    private void OnDisable()
    {
        fsm.Stop();
    }

    // PlayMaker's system events: the engine's mouse messages on this object's collider.
    private void OnMouseEnter() { fsm.Event("MOUSE ENTER"); }
    private void OnMouseOver() { fsm.Event("MOUSE OVER"); }
    private void OnMouseDown() { fsm.Event("MOUSE DOWN"); }
    private void OnMouseDrag() { fsm.Event("MOUSE DRAG"); }
    private void OnMouseUp() { fsm.Event("MOUSE UP"); }
    private void OnMouseUpAsButton() { fsm.Event("MOUSE UP AS BUTTON"); }
    private void OnMouseExit() { fsm.Event("MOUSE EXIT"); }
}
