using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example as a user does, with fresh statics and PlayerPrefs in a temporary file.</summary>
static class Play
{
	static readonly string Prefs = Path.Combine(Path.GetTempPath(), "wordgame-tests-" + Environment.ProcessId + ".txt");
	/// <summary>The statics as the program starts, taken before any test runs the game.</summary>
	static readonly (FieldInfo, object)[] Statics = typeof(Global).GetFields().Concat(typeof(GlobalStore).GetFields())
		.Select(field => (field, field.GetValue(null))).ToArray();

	/// <summary>The first start, with nothing saved. Seed 3 asks for КУКУШКА.</summary>
	public static void Start(int seed = 3)
	{
		File.Delete(Prefs);
		Restart(seed);
	}

	/// <summary>The program started again: the statics fresh, PlayerPrefs read back from the file.</summary>
	public static void Restart(int seed = 3)
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Prefs);
		foreach ((FieldInfo field, object value) in Statics)
		{
			field.SetValue(null, value is Array ? ((Array)value).Clone() : value);
		}
		Advertisement.TestResult = ShowResult.Failed;
		Host.Start(seed);
	}

	public static string Do(params string[] commands)
	{
		return string.Concat(commands.Select(Host.Do));
	}

	/// <summary>Round one as profile 1 against computer players of the level, the task read.</summary>
	public static Control1 NewGame(int level = 1, int seed = 3)
	{
		Start(seed);
		Do("tap new_game", "profile 1", "level " + level, "wait 0.1", "ok");
		return Control;
	}

	public static Control1 Control
	{
		get { return UnityEngine.Object.FindObjectOfType<Control1>(); }
	}

	public static string Shown(string key)
	{
		string value;
		return Host.Screen().TryGetValue(key, out value) ? value : null;
	}

	/// <summary>The wheel stops at this angle in the next frame, and calls BarTreatment from its Update.</summary>
	public static void Stop(float angle)
	{
		Control.baraban.rotation = Quaternion.Euler(0, angle, 0);
		typeof(RotateObject).GetField("speed", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Control.baraban.GetComponent<RotateObject>(), 0f);
		Global.RotateBarabanTrue = true;
		Engine.Frame();
	}

	/// <summary>The letter that the answer holds most often.</summary>
	public static string Frequent
	{
		get { return Global.Answer.GroupBy(letter => letter).OrderByDescending(group => group.Count()).First().Key.ToString(); }
	}

	public static string Absent
	{
		get { return Scenes.Alphabet.First(letter => !Global.Answer.Contains(letter)).ToString(); }
	}

	public static void WaitFor(Func<bool> condition, float seconds)
	{
		for (float waited = 0; !condition(); waited += 0.5f)
		{
			Assert.True(waited < seconds, "still waiting after " + seconds + " s");
			Host.Wait(0.5f);
		}
	}
}
