// Stand-in for UnityEngine's Input and KeyCode (the engine cannot be had): host-set keys, mouse and wheel, and mouse messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Unity's numbering, so serialized key codes keep their meaning.
    public enum KeyCode
    {
        /// <summary>
        /// Only part of Unity's KeyCode list is here, so keys outside it cannot be named.
        /// </summary>
        None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        // What the host has set; BeginFrame makes it the frame's state. Keys keep press order.
        private static readonly List<KeyCode> _pendingKeys = new List<KeyCode>();
        private static readonly bool[] _pendingButtons = new bool[3];
        private static Vector3 _pendingMouse;
        private static float _pendingScroll;

        private static List<KeyCode> _keys = new List<KeyCode>();
        private static List<KeyCode> _lastKeys = new List<KeyCode>();
        private static readonly bool[] _buttons = new bool[3];
        private static readonly bool[] _lastButtons = new bool[3];
        private static Vector3 _mouse;
        private static float _scroll;
        private static string _inputString = string.Empty;

        // Mouse message state, as Unity keeps it between frames.
        private static GameObject _lastHover;
        private static GameObject _downTarget;

        // ---- host side ----

        public static void SetKey(KeyCode key, bool held)
        {
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2)
            {
                SetMouseButton(key - KeyCode.Mouse0, held);
                return;
            }
            _pendingKeys.Remove(key);
            if (held)
                _pendingKeys.Add(key);
        }

        public static void SetMouseButton(int button, bool held)
        {
            _pendingButtons[button] = held;
        }

        public static void SetMousePosition(Vector3 screenPos)
        {
            _pendingMouse = screenPos;
        }

        // The wheel turn of the next frame only.
        public static void SetScroll(float wheel)
        {
            _pendingScroll = wheel;
        }

        public static void Reset()
        {
            _pendingKeys.Clear();
            _keys.Clear();
            _lastKeys.Clear();
            for (int i = 0; i < 3; i++)
                _pendingButtons[i] = _buttons[i] = _lastButtons[i] = false;
            _pendingMouse = _mouse = Vector3.zero;
            _pendingScroll = _scroll = 0f;
            _inputString = string.Empty;
            _lastHover = null;
            _downTarget = null;
            Physics.Reset();
        }

        public static void BeginFrame()
        {
            _lastKeys = _keys;
            _keys = new List<KeyCode>(_pendingKeys);
            for (int i = 0; i < 3; i++)
            {
                _lastButtons[i] = _buttons[i];
                _buttons[i] = _pendingButtons[i];
            }
            _mouse = _pendingMouse;
            _scroll = _pendingScroll;
            _pendingScroll = 0f;
            bool shift = GetKey(KeyCode.LeftShift) || GetKey(KeyCode.RightShift);
            _inputString = string.Empty;
            foreach (KeyCode key in KeysDown)
                _inputString += CharOf(key, shift);
        }

        // Runs the physics step (trigger and collision messages), then sends the OnMouse* messages,
        // as Unity does before Update.
        public static void DispatchMouse()
        {
            Physics.Step();
            GameObject hover = ObjectUnderMouse();
            if (GetMouseButtonDown(0))
            {
                if (hover != null)
                {
                    _downTarget = hover;
                    Send(hover, "OnMouseDown");
                }
            }
            else if (GetMouseButtonUp(0))
            {
                if (_downTarget != null)
                {
                    if (hover == _downTarget)
                        Send(_downTarget, "OnMouseUpAsButton");
                    Send(_downTarget, "OnMouseUp");
                }
                _downTarget = null;
            }
            else if (GetMouseButton(0) && _downTarget != null)
            {
                Send(_downTarget, "OnMouseDrag");
            }

            if (hover != null && hover == _lastHover)
            {
                Send(hover, "OnMouseOver");
            }
            else
            {
                if (_lastHover != null)
                    Send(_lastHover, "OnMouseExit");
                if (hover != null)
                {
                    Send(hover, "OnMouseEnter");
                    Send(hover, "OnMouseOver");
                }
            }
            _lastHover = hover;
        }

        private static void Send(GameObject target, string message)
        {
            if (target != null && target.activeInHierarchy)
                target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        }

        // Unity's rule: every enabled camera not drawing into a texture casts a ray through the mouse
        // (its culling mask, less Ignore Raycast); the hit seen by the deepest camera wins.
        private static GameObject ObjectUnderMouse()
        {
            Camera best = null;
            GameObject target = null;
            foreach (Camera cam in Camera.Enabled())
            {
                if (cam.targetTexture != null || (best != null && cam.depth <= best.depth))
                    continue;
                Ray ray = cam.ScreenPointToRay(_mouse);
                RaycastHit hit;
                float distance = cam.farClipPlane - cam.nearClipPlane;
                if (Physics.Raycast(ray, out hit, distance, cam.cullingMask & Physics.DefaultRaycastLayers))
                {
                    best = cam;
                    target = hit.collider.gameObject;
                }
            }
            return target;
        }

        private static IEnumerable<KeyCode> KeysDown
        {
            get
            {
                foreach (KeyCode key in _keys)
                    if (!_lastKeys.Contains(key))
                        yield return key;
            }
        }

        // The first key pressed this frame, for the GUI's keyboard event.
        internal static KeyCode FirstKeyDown
        {
            get
            {
                foreach (KeyCode key in KeysDown)
                    return key;
                return KeyCode.None;
            }
        }

        /// <summary>
        /// Unity's inputString holds what the keyboard layout types. Here only letters, digits,
        /// space, backspace and enter give characters, and Shift changes letters only, so Shift+1
        /// still gives "1".
        /// </summary>
        private static string CharOf(KeyCode key, bool shift)
        {
            if (key >= KeyCode.A && key <= KeyCode.Z)
                return ((char)(shift ? 'A' + (key - KeyCode.A) : 'a' + (key - KeyCode.A))).ToString();
            if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9)
                return ((char)('0' + (key - KeyCode.Alpha0))).ToString();
            switch (key)
            {
                case KeyCode.Space: return " ";
                case KeyCode.Backspace: return "\b";
                case KeyCode.Return:
                case KeyCode.KeypadEnter: return "\n";
            }
            return string.Empty;
        }

        // ---- game side ----

        public static Vector3 mousePosition
        {
            get { return _mouse; }
        }

        public static string inputString
        {
            get { return _inputString; }
        }

        public static bool GetKey(KeyCode key)
        {
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2)
                return GetMouseButton(key - KeyCode.Mouse0);
            return _keys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2)
                return GetMouseButtonDown(key - KeyCode.Mouse0);
            return _keys.Contains(key) && !_lastKeys.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2)
                return GetMouseButtonUp(key - KeyCode.Mouse0);
            return !_keys.Contains(key) && _lastKeys.Contains(key);
        }

        /// <summary>
        /// Only buttons 0, 1 and 2 exist here, and a higher index throws IndexOutOfRangeException
        /// from the array. Unity also has KeyCode.Mouse3 to Mouse6 for extra buttons.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return _buttons[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return _buttons[button] && !_lastButtons[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return !_buttons[button] && _lastButtons[button];
        }

        // Keys and mouse buttons alike, as in Unity.
        public static bool anyKeyDown
        {
            get
            {
                if (FirstKeyDown != KeyCode.None)
                    return true;
                for (int i = 0; i < 3; i++)
                    if (GetMouseButtonDown(i))
                        return true;
                return false;
            }
        }

        /// <summary>
        /// Only the scroll wheel is an axis here, and any other name, such as Horizontal or Mouse
        /// X, throws. Unity reads its axes from the project's input settings.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse ScrollWheel")
                return _scroll;
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }
    }
}
