// The host stand-in: does the Unity player's part for the Game assembly (see README).
using System;
using System.Linq;
using System.Reflection;

public static class Program
{
    public static int Main(string[] args)
    {
        string name = args.Length > 0 ? args[0] : "GameLaunch";
        Assembly game = Assembly.Load("Game");
        Type t = game.GetTypes().FirstOrDefault(x => x.Name == name);
        if (t == null)
        {
            Console.Error.WriteLine("Player: component " + name + " is not in the Game assembly yet");
            return 1;
        }
        Console.Error.WriteLine("Player: the frame loop is not written yet");
        return 1;
    }
}
