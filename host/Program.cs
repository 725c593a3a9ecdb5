// The start: a console program that plays Unity's part. It builds the first scene (or the one named
// on the command line), runs frames and reads the commands of Commands.cs from standard input.
using System;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		PlayerPrefs.filePath = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "game.prefs";
		Scenes.RegisterAll();
		// The Facebook account signed in on the phone (Facebook's login opens a session for it).
		Prime31.Facebook.instance.signIn("player", "Jogador");
		Engine.LoadScene(args.Length > 0 ? args[0] : "MainMenu");
		Engine.Step();
		string line;
		while ((line = Console.ReadLine()) != null && !Engine.quit)
		{
			try
			{
				Commands.Run(line, Console.Out);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
		return 0;
	}
}
