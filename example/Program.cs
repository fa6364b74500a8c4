// Starts the game in the menu scene as the Android player (the free version, with ads), or with the argument
// IPhonePlayer as the paid iPhone version, and reads one step a line from standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Application.platform = args.Length > 0 && args[0] == "IPhonePlayer" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android;
		Host host = new Host();
		Console.Write(host.Describe());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!host.Step(line)) Console.WriteLine("known: the buttons shown, wait N (seconds), meet TYPE (in the game; TYPE one of Tiger Lion Cat Puma Rabbit Swallow Snake Doberman Eagle)");
			Console.Write(host.Describe());
		}
	}
}
