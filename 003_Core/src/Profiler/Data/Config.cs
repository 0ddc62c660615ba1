/*
 * Serializable settings holding the default user name, the selected player's name and the list of
 * known player names.
 */
using System;
using System.Collections.Generic;

namespace Core.Profiler.Data
{
    [Serializable]
    public class Config
    {        
        public string DefaultUserName { get; set; }
        public string CurrentPlayerName { get; set; }
        public List<string> PlayersName = new List<string>();
    }
}
