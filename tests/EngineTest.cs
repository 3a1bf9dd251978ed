using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on a reset engine with its own save folder, as a fresh player would.</summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string dataPath = Directory.CreateTempSubdirectory("egg").FullName;

	protected EngineTest()
	{
		Restart();
	}

	/// <summary>Quits and starts the game again: only what was saved in the save folder is left.</summary>
	protected void Restart()
	{
		Engine.Reset();
		Application.persistentDataPath = dataPath;
		SceneManager.sceneCountInBuildSettings = 93;
	}

	public void Dispose()
	{
		Engine.Reset();
		Directory.Delete(dataPath, true);
	}

	/// <summary>Loads a scene whose objects the build action makes, as the host does for a scene file.</summary>
	protected static void Load(string scene, Action build)
	{
		UnityAction<Scene> handler = s => build();
		SceneManager.sceneLoaded += handler;
		SceneManager.LoadScene(scene);
		SceneManager.sceneLoaded -= handler;
	}

	protected static void Frames(int count, float seconds = 1 / 60f)
	{
		for (int i = 0; i < count; i++) Engine.Frame(seconds);
	}

	protected static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
	{
		return Level.Make(name, parent, x, y);
	}

	/// <summary>Loads the example's level scene, with any further pieces, and runs its first frame.</summary>
	protected static void PlayLevel(int level, Action pieces = null)
	{
		Load("level_" + level, () =>
		{
			Level.Build(level);
			pieces?.Invoke();
		});
		Engine.Frame();
	}

	protected static T Get<T>(string objectName) { return GameObject.Find(objectName).GetComponent<T>(); }

	protected static bool Played(string objectName, string clipName)
	{
		return Get<AudioSource>(objectName).played.Exists(c => c != null && c.name == clipName);
	}
}
