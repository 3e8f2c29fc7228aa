using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes through its own commands, as a user types them.
static class Play
{
	static Play()
	{
		Scenes.Register();
	}

	public static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Program.Run(line);
	}

	// Runs the lines and gives back what they logged.
	public static string Log(params string[] lines)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			Run(lines);
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	public static GameObject Find(string name)
	{
		return Program.Find(name);
	}

	public static T Get<T>(string name) where T : Component
	{
		return Find(name).GetComponent<T>();
	}

	public static bool Active(string name)
	{
		return Find(name).activeInHierarchy;
	}

	public static string Clip(string name)
	{
		return Program.Clip(Get<Animation>(name));
	}

	public static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.InRange(Vector3.Distance(expected, actual), 0, 0.01f);
	}
}

// Lets go of the keys that a test held, so that the next one starts with none.
public abstract class KeysTest : IDisposable
{
	public void Dispose()
	{
		foreach (string key in new[] { "up", "down", "left", "right", "left shift", "space", "a", "e" })
			Host.Release(key);
	}
}
