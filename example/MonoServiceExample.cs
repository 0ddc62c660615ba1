using System;
using System.Linq;
using MonoServices;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// A MonoService subclass started in the engine stand-in: a line is logged, "d" is typed and the
    /// overlay's boxes are printed.
    /// </summary>
    public static class MonoServiceExample
    {
        private class Overlay : MonoService
        {
            protected override void GUICall()
            {
            }
        }

        public static void Run()
        {
            new GameObject("Overlay").AddComponent<Overlay>().DebugON = false;
            Debug.Log("hello from the example");
            Input.SetKey(KeyCode.D, true);
            Engine.RunFrame();
            Input.SetKey(KeyCode.D, false);
            Engine.RunFrame();
            foreach (var drawing in GUI.Drawn)
                Console.WriteLine("screen: " + drawing.text.Trim());
        }
    }
}
