/*
 * Fixed constants for the save folder, save file extension, config file name and default player
 * name.
 */
namespace Core
{
    public static class Settings
    {
        public const string SaveFolder = "/GarraRen/Tavern";

        public const string SavefileExtension = ".save";

        public const string ConfigName = "game.conf";
        public const string DefaultUserName = "Tavern Hero";
    }
}
