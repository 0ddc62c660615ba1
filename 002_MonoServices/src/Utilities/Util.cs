/*
 * Helpers for the key catchers: turning a word into the key codes to type, and appending log,
 * error and exception records to three text files in a fixed relative directory. The three writers
 * share one record counter, so record numbers run in sequence across all files. Each writer checks
 * the directory before opening its file in append mode.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace MonoServices.Utilities
{
    internal static class Util
    {
        private static bool _dirDebugCreated;
        /// <summary>
        /// Incremented after every record of any kind and starts at 0 on each run.
        /// </summary>
        private static uint _count;

        public static List<KeyCode> GetKeyCodesFromString(string str)
        {
            // Upper-cases each character because KeyCode letter members are named A to Z, so
            // "author" becomes A, U, T, H, O, R.
            var letters = str.ToList().ConvertAll(char.ToUpper);
            var keyCodes = new List<KeyCode>();

            for (int i = 0; i < letters.Count(); i++)
            {
                // Enum.Parse throws for a character that names no KeyCode member.
                keyCodes.Add((KeyCode)Enum.Parse(typeof(KeyCode), letters[i].ToString(CultureInfo.InvariantCulture)));
            }

            return keyCodes;
        }

        public static void PrintLog(string logString, string stackTrace)
        {
            // Records the loaded scene's name and build index at the time of writing, for example
            // "Level:Menu(0)".
            string level = "Level:" + Application.loadedLevelName + "(" + Application.loadedLevel + ")";
            if (!_dirDebugCreated)
            {
                CreateDir();
            }

            // The relative path resolves against the process working directory. The file is
            // created if absent, appended to otherwise, and closed after each record.
            using (var streamWriter = new StreamWriter("Debug(for_ELBENO)/LOG.txt", true))
            {
                streamWriter.WriteLine("Rec "+_count +"---> " + level);
                streamWriter.WriteLine("Message: " + logString);
                streamWriter.WriteLine("   -" + stackTrace);
            }
            _count++;
        }

        public static void PrintError(string logString, string stackTrace)
        {
            string level = "Level:" + Application.loadedLevelName + "(" + Application.loadedLevel + ")";
            if (!_dirDebugCreated)
            {
                CreateDir();
            }

            using (var streamWriter = new StreamWriter("Debug(for_ELBENO)/ERROR.txt", true))
            {
                streamWriter.WriteLine("Rec " + _count + "---> " + level);
                streamWriter.WriteLine("   -" + logString);
                streamWriter.WriteLine("   -" + stackTrace);
            }
            _count++;
        }

        public static void PrintExceptions(string logString, string stackTrace)
        {
            string level = "Level:" + Application.loadedLevelName + "(" + Application.loadedLevel + ")";
            if (!_dirDebugCreated)
            {
                CreateDir();
            }

            using (var streamWriter = new StreamWriter("Debug(for_ELBENO)/Exception.txt", true))
            {
                streamWriter.WriteLine("Rec " + _count + "---> " + level);
                streamWriter.WriteLine("   -" + logString);
                streamWriter.WriteLine("   -" + stackTrace);
            }
            _count++;
        }

        /// <summary>
        /// Sets the flag only when the directory already exists, so after creating it the next
        /// write checks again. Any exception here is ignored.
        /// </summary>
        private static void CreateDir()
        {
            try
            {
                if (Directory.Exists("Debug(for_ELBENO)"))
                {
                    _dirDebugCreated = true;
                    return;
                }
                Directory.CreateDirectory("Debug(for_ELBENO)");
            }
            catch (Exception)
            {
            }
        }
    }
}
