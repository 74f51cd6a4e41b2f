// The start: runs the game's scripts without Unity. Starts the score server stand-in on the loopback
// address (the port is the first argument, 5080 by default) and reads one action a line; see README.md.
using System;
using System.Globalization;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
using (var server = new ScoreServer(args.Length > 0 ? int.Parse(args[0]) : 5080))
{
    var host = new Host(Console.Out, server.Url);
    string line;
    while ((line = Console.ReadLine()) != null)
    {
        Console.WriteLine("> " + line);
        host.Do(line);
    }
}
