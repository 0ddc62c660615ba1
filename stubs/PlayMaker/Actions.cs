// Stand-in for PlayMaker's standard actions (the plug-in cannot be had): the few the host's scenes use
// to join the game's parts, as a scene's FSM does. Each finishes as soon as its work is done, except
// GetKeyDown (it watches the keys while its state is active), BoolTest and GameObjectIsNull with
// everyFrame (they test each frame) and Wait (FINISHED after its time).
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    // Sends a method name, with at most one parameter (string, int, float or bool, or an int
    // variable's value), to a GameObject (the owner by default), as GameObject.SendMessage.
    public class SendMessage : FsmStateAction
    {
        public FsmOwnerDefault gameObject;
        public FsmString functionName;
        public object parameter;
        public FsmInt intParameter;

        public override void Reset()
        {
            gameObject = new FsmOwnerDefault();
            functionName = "";
            parameter = null;
            intParameter = new FsmInt();
        }

        public override void OnEnter()
        {
            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
            if (go != null)
            {
                go.SendMessage(functionName.Value, intParameter.UseVariable ? intParameter.Value : parameter, SendMessageOptions.DontRequireReceiver);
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

    // Sends isTrue or isFalse after the bool's value (none sent for a null event); with everyFrame,
    // again each frame its state is active.
    public class BoolTest : FsmStateAction
    {
        public FsmBool boolVariable;
        public FsmEvent isTrue;
        public FsmEvent isFalse;
        public bool everyFrame;

        public override void OnEnter()
        {
            OnUpdate();
            if (!everyFrame)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            Fsm.Event(boolVariable.Value ? isTrue : isFalse);
        }
    }

    // Adds a value to an int variable.
    public class IntAdd : FsmStateAction
    {
        public FsmInt intVariable;
        public FsmInt add;

        public override void OnEnter()
        {
            intVariable.Value += add.Value;
            Finish();
        }
    }

    // Sends equal, lessThan or greaterThan after comparing two ints (none sent for a null event).
    public class IntCompare : FsmStateAction
    {
        public FsmInt integer1;
        public FsmInt integer2;
        public FsmEvent equal;
        public FsmEvent lessThan;
        public FsmEvent greaterThan;

        public override void OnEnter()
        {
            Fsm.Event(integer1.Value == integer2.Value ? equal : integer1.Value < integer2.Value ? lessThan : greaterThan);
            Finish();
        }
    }

    // Sets a GameObject variable to a GameObject (or another variable's).
    public class SetGameObject : FsmStateAction
    {
        public FsmGameObject variable;
        public FsmGameObject gameObject;

        public override void OnEnter()
        {
            variable.Value = gameObject.Value;
            Finish();
        }
    }

    // Destroys a GameObject (at the frame's end, as Object.Destroy).
    public class DestroyObject : FsmStateAction
    {
        public FsmGameObject gameObject;

        public override void OnEnter()
        {
            if (gameObject.Value != null)
            {
                Object.Destroy(gameObject.Value);
            }
            Finish();
        }
    }

    // Puts a GameObject (the owner by default) under a parent, keeping its world position.
    public class SetParent : FsmStateAction
    {
        public FsmOwnerDefault gameObject;
        public FsmGameObject parent;

        public override void OnEnter()
        {
            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
            if (go != null && parent.Value != null)
            {
                go.transform.parent = parent.Value.transform;
            }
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

    // Sets a bool variable to a value.
    public class SetBoolValue : FsmStateAction
    {
        public FsmBool boolVariable;
        public FsmBool boolValue;

        public override void OnEnter()
        {
            boolVariable.Value = boolValue.Value;
            Finish();
        }
    }

    // Sets a float variable to a value.
    public class SetFloatValue : FsmStateAction
    {
        public FsmFloat floatVariable;
        public FsmFloat floatValue;

        public override void OnEnter()
        {
            floatVariable.Value = floatValue.Value;
            Finish();
        }
    }

    // Sets a string variable to a value.
    public class SetStringValue : FsmStateAction
    {
        public FsmString stringVariable;
        public FsmString stringValue;

        public override void OnEnter()
        {
            stringVariable.Value = stringValue.Value;
            Finish();
        }
    }

    // Sets a Vector3 variable to a value.
    public class SetVector3Value : FsmStateAction
    {
        public FsmVector3 vector3Variable;
        public FsmVector3 vector3Value;

        public override void OnEnter()
        {
            vector3Variable.Value = vector3Value.Value;
            Finish();
        }
    }

    // Sets a Color variable to a value.
    public class SetColorValue : FsmStateAction
    {
        public FsmColor colorVariable;
        public FsmColor color;

        public override void OnEnter()
        {
            colorVariable.Value = color.Value;
            Finish();
        }
    }

    // Sets a property of an object (a component, as the editor picks it) to a value.
    public class SetProperty : FsmStateAction
    {
        public Object targetObject;
        public string propertyName;
        public object value;

        public override void OnEnter()
        {
            targetObject.GetType().GetProperty(propertyName).SetValue(targetObject, value, null);
            Finish();
        }
    }

    // Sends isNull or isNotNull after whether the GameObject variable holds nothing (a destroyed
    // object counts as nothing); with everyFrame, again each frame its state is active.
    public class GameObjectIsNull : FsmStateAction
    {
        public FsmGameObject gameObject;
        public FsmEvent isNull;
        public FsmEvent isNotNull;
        public bool everyFrame;

        public override void OnEnter()
        {
            OnUpdate();
            if (!everyFrame)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            Fsm.Event(gameObject.Value == null ? isNull : isNotNull);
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
