// Starts the game as the Unity player would: the "Menu" scene, its first frame, then the player's commands from standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Player.Reset();
		Player.Load("Menu");
		Player.Step(1f / 60);
		Console.WriteLine("Tube Ride: type show, click NAME, run SECONDS ... (see README)");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string output = Commands.Run(line);
			if (output != "") Console.WriteLine(output);
		}
	}
}
