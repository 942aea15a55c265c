using System;
using System.IO;
using UnityEngine;

namespace Example
{
	// Starts the game at GameLogo with its save under ./savedata (or the second argument) and runs the commands read,
	// one a line, from the file given as the first argument or else from standard input, printing the screen after each.
	public static class Program
	{
		public static void Main(string[] args)
		{
			TextReader input = 0 < args.Length ? new StreamReader(args[0]) : Console.In;
			Runner.Boot(1 < args.Length ? args[1] : "savedata");
			Console.WriteLine(Runner.Screen());
			string line;
			while (!UnityHost.QuitRequested && null != (line = input.ReadLine()))
				if (0 < line.Trim().Length)
					Console.WriteLine("> " + line.Trim() + "\n" + Runner.Do(line));
		}
	}
}
