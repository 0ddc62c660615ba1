using System;

namespace Example
{
    /// <summary>
    /// The host's part: "game" (the default) starts the game; "core" and "monoservice" run the two
    /// libraries' examples.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "game")
            {
                case "core":
                    CoreExample.Run();
                    return 0;
                case "monoservice":
                    MonoServiceExample.Run();
                    return 0;
                case "game":
                    GameHost.Run();
                    return 0;
                default:
                    Console.WriteLine("usage: example [game|core|monoservice]");
                    return 1;
            }
        }
    }
}
