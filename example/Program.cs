// The program's start: boots the game from its first scene, then reads commands, one a line, from
// standard input until quit or its end.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string strData = "save";
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--data") strData = args[i + 1];
        Host.Boot(strData);
        string line;
        while ((line = Console.ReadLine()) != null && Host.Execute(line)) { }
        EngineHost.Quit();
    }
}
