// Stand-in for PlayMaker's variables (the plug-in cannot be had): typed named values, per-FSM and global tables.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    // A field of an action either holds its own value or, with UseVariable and a Name, stands for the
    // FSM (or global) variable of that name: the FSM binds it to that variable when the state is first
    // entered. A name given to the constructor means UseVariable.
    public abstract class NamedVariable
    {
        public string Name;
        public bool UseVariable;

        protected NamedVariable()
        {
        }

        protected NamedVariable(string name)
        {
            Name = name;
            UseVariable = !string.IsNullOrEmpty(name);
        }

        // Set to none: a field the designer left empty on purpose.
        public bool IsNone
        {
            get { return UseVariable && string.IsNullOrEmpty(Name); }
        }
    }

    public abstract class NamedVariable<T> : NamedVariable
    {
        public T Value { get; set; }

        protected NamedVariable()
        {
        }

        protected NamedVariable(string name) : base(name)
        {
        }

        public override string ToString()
        {
            return Value == null ? "None" : Value.ToString();
        }
    }

    public class FsmBool : NamedVariable<bool>
    {
        public FsmBool() { }
        public FsmBool(string name) : base(name) { }
        public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
    }

    public class FsmInt : NamedVariable<int>
    {
        public FsmInt() { }
        public FsmInt(string name) : base(name) { }
        public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
    }

    public class FsmFloat : NamedVariable<float>
    {
        public FsmFloat() { }
        public FsmFloat(string name) : base(name) { }
        public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; }
    }

    public class FsmString : NamedVariable<string>
    {
        public FsmString() { Value = ""; }
        public FsmString(string name) : base(name) { Value = ""; }
        public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
    }

    public class FsmGameObject : NamedVariable<GameObject>
    {
        public FsmGameObject() { }
        public FsmGameObject(string name) : base(name) { }
        public static implicit operator FsmGameObject(GameObject value) { return new FsmGameObject { Value = value }; }
    }

    public class FsmColor : NamedVariable<Color>
    {
        public FsmColor() { }
        public FsmColor(string name) : base(name) { }
        public static implicit operator FsmColor(Color value) { return new FsmColor { Value = value }; }
    }

    public class FsmVector3 : NamedVariable<Vector3>
    {
        public FsmVector3() { }
        public FsmVector3(string name) : base(name) { }
        public static implicit operator FsmVector3(Vector3 value) { return new FsmVector3 { Value = value }; }
    }

    public class FsmVariables
    {
        private List<NamedVariable> _variables = new List<NamedVariable>();

        static FsmVariables()
        {
            GlobalVariables = new FsmVariables();
            Engine.Resetting += () => GlobalVariables = new FsmVariables();
        }

        // The project's globals asset: the host adds the global variables here.
        public static FsmVariables GlobalVariables { get; private set; }

        public void Add(params NamedVariable[] variables)
        {
            _variables.AddRange(variables);
        }

        public FsmBool[] BoolVariables { get { return All<FsmBool>(); } }
        public FsmInt[] IntVariables { get { return All<FsmInt>(); } }
        public FsmFloat[] FloatVariables { get { return All<FsmFloat>(); } }
        public FsmString[] StringVariables { get { return All<FsmString>(); } }
        public FsmGameObject[] GameObjectVariables { get { return All<FsmGameObject>(); } }
        public FsmColor[] ColorVariables { get { return All<FsmColor>(); } }
        public FsmVector3[] Vector3Variables { get { return All<FsmVector3>(); } }

        // Get gives a new unlisted variable for an unknown name; Find gives null.
        public FsmBool GetFsmBool(string name)
        {
            return (FsmBool)Find(typeof(FsmBool), name) ?? new FsmBool(name);
        }

        public FsmInt GetFsmInt(string name)
        {
            return (FsmInt)Find(typeof(FsmInt), name) ?? new FsmInt(name);
        }

        public FsmGameObject FindFsmGameObject(string name)
        {
            return (FsmGameObject)Find(typeof(FsmGameObject), name);
        }

        internal NamedVariable Find(Type type, string name)
        {
            return _variables.Find(v => v.GetType() == type && v.Name == name);
        }

        private T[] All<T>() where T : NamedVariable
        {
            List<T> list = new List<T>();
            foreach (NamedVariable v in _variables)
            {
                if (v is T)
                {
                    list.Add((T)v);
                }
            }
            return list.ToArray();
        }
    }
}
