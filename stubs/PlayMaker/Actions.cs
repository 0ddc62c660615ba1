// Stand-in for PlayMaker's standard actions (the plug-in cannot be had): the few the host's scenes use
// to join the game's parts, as a scene's FSM does. Each finishes as soon as its work is done, except
// GetKeyDown (it watches the keys while its state is active), Wait (FINISHED after its time) and
// GameObjectIsNull with everyFrame (it tests each frame).
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    // Sends a method name, with at most one parameter (string, int, float or bool), to a GameObject
    // (the owner by default), as GameObject.SendMessage.
    public class SendMessage : FsmStateAction
    {
        public FsmOwnerDefault gameObject;
        public FsmString functionName;
        public object parameter;

        public override void Reset()
        {
            gameObject = new FsmOwnerDefault();
            functionName = "";
            parameter = null;
        }

        public override void OnEnter()
        {
            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
            if (go != null)
            {
                go.SendMessage(functionName.Value, parameter, SendMessageOptions.DontRequireReceiver);
            }
            Finish();
        }
    }

    // Sends an event to every FSM.
    public class SendEventToAll : FsmStateAction
    {
        public FsmString sendEvent;

        public override void OnEnter()
        {
            Fsm.BroadcastEvent(sendEvent.Value);
            Finish();
        }
    }

    // Loads a level by its name.
    public class LoadLevel : FsmStateAction
    {
        public FsmString levelName;

        public override void OnEnter()
        {
            Finish();
            Application.LoadLevel(levelName.Value);
        }
    }

    // Instantiates a prefab (one registered by the host or loaded from Resources), keeping the clone
    // in a variable when asked.
    public class CreateObject : FsmStateAction
    {
        public FsmGameObject gameObject;
        public FsmGameObject storeObject;

        public override void OnEnter()
        {
            if (gameObject.Value != null)
            {
                storeObject.Value = (GameObject)Object.Instantiate(gameObject.Value);
            }
            Finish();
        }
    }

    // Activates or deactivates a GameObject (the owner by default).
    public class ActivateGameObject : FsmStateAction
    {
        public FsmOwnerDefault gameObject;
        public FsmBool activate;

        public override void Reset()
        {
            gameObject = new FsmOwnerDefault();
            activate = true;
        }

        public override void OnEnter()
        {
            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
            if (go != null)
            {
                go.SetActive(activate.Value);
            }
            Finish();
        }
    }

    // Sends isTrue or isFalse after the bool's value (none sent for a null event).
    public class BoolTest : FsmStateAction
    {
        public FsmBool boolVariable;
        public FsmEvent isTrue;
        public FsmEvent isFalse;

        public override void OnEnter()
        {
            Fsm.Event(boolVariable.Value ? isTrue : isFalse);
            Finish();
        }
    }

    // Sets an int variable (the FSM's or a global one) to a value.
    public class SetIntValue : FsmStateAction
    {
        public FsmInt intVariable;
        public FsmInt intValue;

        public override void OnEnter()
        {
            intVariable.Value = intValue.Value;
            Finish();
        }
    }

    // Sends isNull or isNotNull after whether the GameObject variable holds nothing (a destroyed
    // object counts as nothing), storing the result when asked; every frame while its state is
    // active when everyFrame is set.
    public class GameObjectIsNull : FsmStateAction
    {
        public FsmGameObject gameObject;
        public FsmEvent isNull;
        public FsmEvent isNotNull;
        public FsmBool storeResult;
        public bool everyFrame;

        public override void OnEnter()
        {
            Test();
            if (!everyFrame)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            Test();
        }

        private void Test()
        {
            bool none = gameObject.Value == null;
            storeResult.Value = none;
            Fsm.Event(none ? isNull : isNotNull);
        }
    }

    // Enables or disables a behaviour (a component set in the field, as the editor takes one).
    public class EnableBehaviour : FsmStateAction
    {
        public Component component;
        public FsmBool enable;

        public override void Reset()
        {
            component = null;
            enable = true;
        }

        public override void OnEnter()
        {
            var behaviour = component as Behaviour;
            if (behaviour != null)
            {
                behaviour.enabled = enable.Value;
            }
            Finish();
        }
    }

    // Sends an event when the key goes down, each frame its state is active.
    public class GetKeyDown : FsmStateAction
    {
        public KeyCode key;
        public FsmEvent sendEvent;

        public override void OnUpdate()
        {
            if (Input.GetKeyDown(key))
            {
                Fsm.Event(sendEvent);
            }
        }
    }

    // Waits a time in game seconds, then finishes (and the state's FINISHED follows).
    public class Wait : FsmStateAction
    {
        public FsmFloat time;
        private float _start;

        public override void OnEnter()
        {
            _start = Time.time;
            if (time.Value <= 0f)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            if (Time.time - _start >= time.Value)
            {
                Finish();
            }
        }
    }
}
