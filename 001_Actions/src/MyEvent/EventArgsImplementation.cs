/*
 * Event-argument types for the Handler events. ActionResult pairs an Action with its boolean
 * result, and Bool, Int, Float and String each wrap one value that is set only in the constructor.
 */
namespace MyEvent
{
    public class ActionResult : System.EventArgs
    {
        /// <summary>
        /// No setters exist, so only the constructor assigns these.
        /// </summary>
        private Action _action;
        private bool _result;

        public ActionResult(Action action, bool result)
        {
            _action = action;
            _result = result;
        }

        public Action action
        {
            get { return _action; }
        }

        public bool result
        {
            get { return _result; }
        }
    }

    public class Bool : System.EventArgs
    {
        private readonly bool _value;

        public Bool(bool value)
        {
            _value = value;
        }

        public bool value
        {
            get { return _value; }
        }
    }

    public class Int : System.EventArgs
    {
        private readonly int _value;

        public Int(int value)
        {
            _value = value;
        }

        public int value
        {
            get { return _value; }
        }
    }

    public class Float : System.EventArgs
    {
        private readonly float _value;

        public Float(float value)
        {
            _value = value;
        }

        public float value
        {
            get { return _value; }
        }
    }

    /// <summary>
    /// Inside MyEvent the bare name String resolves to this class, while the string keyword still
    /// means System.String.
    /// </summary>
    public class String : System.EventArgs
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value;
        }

        public string value
        {
            get { return _value; }
        }
    }
}
