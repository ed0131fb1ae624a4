// The example program: plays Unity's part for the game. It builds the start menu, then reads one
// command per line from standard input (see Interpreter) until the game quits or input ends.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        var game = new Interpreter();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            game.Execute(line);
        }
    }
}
