/*
 * Serializable per-player profile, written to its own file named after the player.
 */
using System;

namespace Core.Profiler.Data
{
    [Serializable]
    public class User
    {
        public string Name { get; set; }
        public int Age;
    }
}
