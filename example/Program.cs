using System;

/// <summary>
/// The start: sets up the scenes, opens the menu and reads commands from standard input, one a
/// line, until the input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var host = new Host(Console.WriteLine);
        host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            host.Do(line);
        }
    }
}
