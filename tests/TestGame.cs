using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep global state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boots the game as the example does, each test with its own data folder.
static class TestGame
{
	public static string Folder;

	// a new player process: the first run would save the last test's UserData.Instance as its own
	public static string Boot()
	{
		UserData.Instance = null;
		// Each boot gets its own unique folder, so no test reads another test's save.
		Folder = Path.Combine(Path.GetTempPath(), "zombie-tests", Guid.NewGuid().ToString("N"));
		return Restart();
	}

	// the same data folder: what the last run saved is read again
	public static string Restart()
	{
		Runner.Boot(Folder);
		return Runner.Screen();
	}

	// runs the commands and returns the screen after the last
	public static string Do(params string[] commands)
	{
		// With no commands this stays null.
		string screen = null;
		foreach (string command in commands)
			screen = Runner.Do(command);
		return screen;
	}

	/// <summary>
	/// It is looked up on every call, so it follows the object of the current run after a restart.
	/// </summary>
	public static Main Main { get { return GameObject.Find("GameApplication").GetComponent<Main>(); } }
}
