/*
 * Keeps player profiles on disk: one config file lists player names and the selected player, and
 * each player has a separate profile file. Initialize must run first, since it builds the save and
 * config paths every other member uses. It then loads or creates the config and, when players
 * exist, the current profile. Profile creation and deletion keep the config's name list and
 * _usersCount in step, and the config is rewritten after switches and deletions.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Core.Profiler.Data;

namespace Core.Profiler
{
    public class ProfileManager
    {
        private readonly static ProfileManager _instance = new ProfileManager();
        public static ProfileManager Instance
        {
            get
            {
                return _instance;
            }
        }

        private StringBuilder _savePath;
        private StringBuilder _configPath;
        /// <summary>
        /// Mirrors GameConfig.PlayersName.Count: set from the list on load, incremented in
        /// CreateProfile and decremented in DeleteProfile.
        /// </summary>
        private int _usersCount = 0;

        public Config GameConfig { get; private set; }
        public User CurrentProfile { get; private set; }
        public int UsersCount
        {
            get
            {
                return _usersCount;
            }
        }

        /// <summary>
        /// Builds a new path on each read from the current player name, e.g. name Bob gives
        /// &lt;home&gt;&lt;SaveFolder&gt;/Bob followed by the save file extension.
        /// </summary>
        private StringBuilder ProfilePath
        {
            get
            {
                StringBuilder result = new StringBuilder();
                result.Append(_savePath);
                result.Append("/");
                result.Append(GameConfig.CurrentPlayerName);
                result.Append(Settings.SavefileExtension);
                return result;
            }
        }


        #region Private Methods
        private void SaveConfig()
        {
            BinarySerializer.Serialize(GameConfig, _configPath.ToString());
        }

        private void LoadGameConfig()
        {
            DeserializeResult result = BinarySerializer.Deserialize(_configPath.ToString());
            switch (result.Type)
            {
                case DeserializeResultType.Success:
                    {
                        GameConfig = (Config)result.Data;
                        _usersCount = GameConfig.PlayersName.Count;
                    }
                    break;

                // A zero-length config file is removed and replaced by a fresh config with an
                // empty player list, leaving UsersCount at zero.
                case DeserializeResultType.FileEmpty:
                    {
                        File.Delete(_configPath.ToString());
                        CreateConfig(_configPath.ToString());
                    }
                    break;

                case DeserializeResultType.FileNotFound:
                    {
                        CreateConfig(_configPath.ToString());
                    }
                    break;
            }
        }

        private void LoadCurrentProfile()
        {
            DeserializeResult result = BinarySerializer.Deserialize(ProfilePath.ToString());
            switch (result.Type)
            {
                case DeserializeResultType.Success:
                    {
                        CurrentProfile = (User)result.Data;
                        break;
                    }

                case DeserializeResultType.FileEmpty:
                    {
                        File.Delete(ProfilePath.ToString());
                        CreateProfile(ProfilePath.ToString());
                    }
                    break;

                case DeserializeResultType.FileNotFound:
                    {
                        CreateProfile(ProfilePath.ToString());
                    }
                    break;
            }
        }

        /// <summary>
        /// Creates an empty profile for the current player name, registers that name in the config
        /// list only if absent, and writes the profile file. The config itself is not saved here,
        /// so SwitchToProfile saves it afterwards.
        /// </summary>
        private void CreateProfile(string filePath)
        {
            CurrentProfile = new User
            {
                Name = GameConfig.CurrentPlayerName
            };

            if(GameConfig.PlayersName.Contains(GameConfig.CurrentPlayerName) == false)
            {
                GameConfig.PlayersName.Add(GameConfig.CurrentPlayerName);
                _usersCount++;
            }
            


            BinarySerializer.Serialize(CurrentProfile, filePath);
        }

        private void CreateConfig(string filePath)
        {
            // The save folder is created here because, on a first run, the config is the first
            // file written under it.
            if (Directory.Exists(_savePath.ToString()) == false)
                Directory.CreateDirectory(_savePath.ToString());

            GameConfig = new Config
            {
                DefaultUserName = Settings.DefaultUserName              
            };
            
            BinarySerializer.Serialize(GameConfig, filePath);
        }
        #endregion

        #region Public Methods

        public void Initialize()
        {
            // On Unix and macOS the HOME variable is used, elsewhere the roaming application data
            // folder.
            string home = (Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX)
            ?  Environment.GetEnvironmentVariable("HOME")
            :  Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            _savePath = new StringBuilder();
            _savePath.Append(home);
            _savePath.Append(Settings.SaveFolder);

            _configPath = new StringBuilder();
            _configPath.Append(_savePath);
            _configPath.Append("/");
            _configPath.Append(Settings.ConfigName);

            LoadGameConfig();
            // With no players yet there is no profile to load, so CurrentProfile stays null until
            // SwitchToProfile is called.
            if (UsersCount > 0)
                LoadCurrentProfile();            
        }

        /// <summary>
        /// Selecting a name that has no profile file creates one and adds the name to the list;
        /// saving the config afterwards persists both the selection and the list.
        /// </summary>
        public void SwitchToProfile(string profileName)
        {
            GameConfig.CurrentPlayerName = profileName;
            LoadCurrentProfile();
            SaveConfig();
        }

        /// <summary>
        /// Overwrites the current player's file; CurrentProfile must have been loaded or created
        /// first.
        /// </summary>
        public void SaveProfile()
        {
            BinarySerializer.Serialize(CurrentProfile, ProfilePath.ToString());
        }

        public void DeleteProfile(string profileName)
        {
            if (GameConfig.PlayersName.Contains(profileName))
            {                
                // ProfilePath returns a fresh builder, so Replace swaps the current name for the
                // target one in that copy only, in its file name after the save folder.
                StringBuilder path = ProfilePath.Replace(GameConfig.CurrentPlayerName, profileName, _savePath.Length + 1, GameConfig.CurrentPlayerName.Length);
                File.Delete(path.ToString());
                GameConfig.PlayersName.Remove(profileName);
                _usersCount--;
                                
                // Deleting the selected player moves the selection to the first remaining name,
                // which also saves the config; otherwise the config is saved with the shortened
                // list.
                if (UsersCount > 0 && GameConfig.CurrentPlayerName == profileName)
                {
                    SwitchToProfile(GameConfig.PlayersName[0]);
                }
                else               
                {
                    SaveConfig();
                }
            }
        }
        #endregion
    }
}
