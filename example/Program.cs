// The start: boots the game on MainMenu, then takes one command a line from standard input until quit or
// the end of input; quitting saves PlayerPrefs, as Unity does.
// Options: --platform NAME (a RuntimePlatform, default Android), --prefs FILE (default PlayerPrefs.txt).
using System;
using UnityEngine;

RuntimePlatform platform = RuntimePlatform.Android;
string prefs = "PlayerPrefs.txt";
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--platform" && i + 1 < args.Length && Enum.TryParse(args[++i], out RuntimePlatform chosen) && Enum.IsDefined(chosen))
        platform = chosen;
    else if (args[i] == "--prefs" && i + 1 < args.Length)
        prefs = args[++i];
    else
    {
        Console.Error.WriteLine("usage: example [--platform NAME] [--prefs FILE]");
        return 2;
    }
}

Host.Boot(platform, prefs);
string line;
while ((line = Console.ReadLine()) != null && Host.Run(line))
{
}
Engine.Quit();
return 0;
