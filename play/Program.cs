using System;

/// <summary>
/// Starts the game: the boot scene, a notification the game was opened from (--notification
/// gem=30 or gold=50), the game scene; then one command a line from standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int n = Array.IndexOf(args, "--notification");
        var host = new Host();
        host.Start(n >= 0 && n + 1 < args.Length ? args[n + 1] : null);
        string line;
        while ((line = Console.ReadLine()) != null && host.Run(line)) { }
    }
}
