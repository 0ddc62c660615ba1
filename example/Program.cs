using System;

namespace Example
{
    /// <summary>
    /// The host's part: "core" and "monoservice" run the two libraries' examples.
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
                default:
                    Console.WriteLine("usage: example core|monoservice");
                    return 1;
            }
        }
    }
}
