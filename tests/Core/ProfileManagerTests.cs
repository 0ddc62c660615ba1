/*
 * Drives the profile manager against files in its save folder under the test home. Initialize
 * writes game.conf, and switching profiles records names in the order they were made. A second
 * Initialize reloads the saved current profile. Deleting that profile falls back to the remaining
 * one, and an empty config is rewritten with its defaults.
 */
using System.IO;
using Core.Profiler;
using Xunit;

namespace Tests.Core
{
    public class ProfileManagerTests : SceneTest
    {
        /// <summary>
        /// Folder where the manager is expected to keep game.conf and one name.save file per
        /// profile.
        /// </summary>
        private string SaveFolder => Path.Combine(Home, "GarraRen", "Tavern");

        [Fact]
        public void ProfilesAreSavedSwitchedAndDeleted()
        {
            var manager = ProfileManager.Instance;
            manager.Initialize();
            Assert.True(File.Exists(Path.Combine(SaveFolder, "game.conf")));

            manager.SwitchToProfile("Ann");
            manager.SwitchToProfile("Bob");
            // Ann.save exists once another profile has been made current.
            Assert.True(File.Exists(Path.Combine(SaveFolder, "Ann.save")));
            Assert.Equal(new[] { "Ann", "Bob" }, manager.GameConfig.PlayersName);

            manager.CurrentProfile.Age = 30;
            manager.SaveProfile();
            // Initializing again reloads from disk, so Bob staying current with age 30 shows that
            // SaveProfile wrote the change.
            manager.Initialize();
            Assert.Equal("Bob", manager.CurrentProfile.Name);
            Assert.Equal(30, manager.CurrentProfile.Age);

            manager.DeleteProfile("Bob");
            Assert.False(File.Exists(Path.Combine(SaveFolder, "Bob.save")));
            Assert.Equal("Ann", manager.CurrentProfile.Name);
            Assert.Equal(1, manager.UsersCount);
        }

        [Fact]
        public void EmptyConfigIsReplaced()
        {
            Directory.CreateDirectory(SaveFolder);
            File.WriteAllBytes(Path.Combine(SaveFolder, "game.conf"), new byte[0]);

            ProfileManager.Instance.Initialize();

            Assert.Equal("Tavern Hero", ProfileManager.Instance.GameConfig.DefaultUserName);
            Assert.True(new FileInfo(Path.Combine(SaveFolder, "game.conf")).Length > 0);
        }
    }
}
