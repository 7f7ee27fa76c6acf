using System;
using UnityEngine;

/// <summary>
/// Starts the game on the stand-in engine: loads "Setup", then reads one command a line and prints
/// what it shows and the events it caused, until the input ends or the game quits.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		Host.Start();
		Print(string.Empty);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			Print(Host.Run(line));
	}

	static void Print (string output)
	{
		Console.Write(output);
		foreach (string e in Engine.TakeEvents()) Console.WriteLine("> " + e);
	}
}
