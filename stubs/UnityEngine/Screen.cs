// Stand-in for UnityEngine's Screen, Resolution and Cursor (the engine cannot be had): window size, full screen, cursor state.
using System;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    public enum CursorMode
    {
        Auto,
        ForceSoftware
    }

    public static class Screen
    {
        /// <summary>
        /// Four fixed 60 Hz modes stand in for the display's, while Unity reports the modes the
        /// actual display supports.
        /// </summary>
        private static readonly Resolution[] Modes =
        {
            new Resolution { width = 800, height = 600, refreshRate = 60 },
            new Resolution { width = 1024, height = 768, refreshRate = 60 },
            new Resolution { width = 1280, height = 1024, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 }
        };

        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen;
        public static bool lockCursor;
        public static bool showCursor = true;

        // The display's modes, smallest first.
        public static Resolution[] resolutions
        {
            get { return (Resolution[])Modes.Clone(); }
        }

        // The display's mode: the window's size in full screen, else the desktop (the largest mode).
        public static Resolution currentResolution
        {
            get { return fullScreen ? new Resolution { width = width, height = height, refreshRate = 60 } : Modes[Modes.Length - 1]; }
        }

        /// <summary>
        /// The new size applies at once here, while Unity applies a resolution change when the
        /// current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        internal static void Reset()
        {
            width = 1024;
            height = 768;
            fullScreen = lockCursor = false;
            showCursor = true;
        }
    }

    public static class Cursor
    {
        public static Texture2D texture;
        public static Vector2 hotSpot;
        public static CursorMode mode;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            hotSpot = hotspot;
            mode = cursorMode;
        }

        internal static void Reset()
        {
            texture = null;
            hotSpot = Vector2.zero;
            mode = CursorMode.Auto;
        }
    }
}
