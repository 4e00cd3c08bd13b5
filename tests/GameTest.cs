// What every test shares: a fresh engine on a temporary preferences file, the host's scene table and
// device stand-in, and a fixed random seed. The engine's state is static, so tests run one at a time.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string prefs = Path.GetTempFileName();
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		File.Delete(prefs);
		PlayerPrefs.UseFile(prefs);
	}

	// Starts the program at a scene, as `dotnet run --project play -- SCENE` does.
	protected void Start(string scene = Scenes.Boot)
	{
		PlayerPrefs.Save();
		UnityEngine.Random.InitState(1);
		Host.Start(scene, prefs, output);
	}

	// Starts from the boot scene and lets it run to the title.
	protected void StartToTitle()
	{
		Start();
		Host.Wait(3);
		Assert.Equal("intro", Application.loadedLevelName);
	}

	protected void Run(params string[] lines)
	{
		foreach (string line in lines)
			Host.Run(line);
	}

	// What the engine reports on the error stream (uncaught exceptions) while the steps run.
	protected static string Errors(Action steps)
	{
		StringWriter errors = new StringWriter();
		TextWriter stderr = Console.Error;
		Console.SetError(errors);
		try
		{
			steps();
		}
		finally
		{
			Console.SetError(stderr);
		}
		return errors.ToString();
	}

	protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public void Dispose()
	{
		Engine.Reset();
		File.Delete(prefs);
	}
}
