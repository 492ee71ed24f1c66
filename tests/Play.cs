using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh run of the start for each test: every static of the game, the engine stand-in and the
/// start goes back to its first value, the PlayerPrefs file holds the given saved lines, and the
/// levels are registered again.
/// </summary>
internal static class Play
{
	public static readonly string prefs = Path.Combine(Path.GetTempPath(), "skate-tests-" + Environment.ProcessId + ".prefs");

	private static readonly List<(FieldInfo field, object first)> statics = new List<(FieldInfo, object)>();

	static Play()
	{
		Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		foreach (Assembly assembly in new[] { typeof(Global).Assembly, typeof(Application).Assembly, typeof(Levels).Assembly })
			foreach (Type type in assembly.GetTypes())
				if (!type.IsGenericTypeDefinition && !type.Name.StartsWith("<"))
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
						if (!field.IsLiteral && !field.IsInitOnly)
							statics.Add((field, Copy(field.GetValue(null), copies)));
	}

	/// <summary>
	/// A copy of a static's first value: arrays element by element, keeping shared arrays shared;
	/// any other object was new and empty at first, so a new one of its type.
	/// </summary>
	private static object Copy(object value, Dictionary<object, object> copies)
	{
		if (value == null || value is string || value.GetType().IsValueType)
			return value;
		if (copies.TryGetValue(value, out object copy))
			return copy;
		if (value is Array array)
		{
			Array elements = (Array)array.Clone();
			copies[value] = elements;
			for (int i = 0; i < array.Length; i++)
				elements.SetValue(Copy(array.GetValue(i), copies), i);
			return elements;
		}
		return copies[value] = Activator.CreateInstance(value.GetType(), true);
	}

	public static void Fresh(params string[] saved)
	{
		File.WriteAllLines(prefs, saved);
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
		Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		foreach ((FieldInfo field, object first) in statics)
			field.SetValue(null, Copy(first, copies));
		Levels.Register();
		Console.SetError(errors = new StringWriter());
	}

	/// <summary>What the engine stand-in reports: a script's exception, a level that is not there.</summary>
	private static StringWriter errors;

	/// <summary>Runs the start's commands, as typed; no script may fail on the way.</summary>
	public static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Commands.Run(line, TextWriter.Null);
		Assert.Equal("", errors.ToString());
	}

	/// <summary>A started game in park level N, with a board (a saved course key turns course mode off).</summary>
	public static void InPark(int park, params string[] saved)
	{
		Fresh(saved);
		Do("pref course 1", "start", "load park" + park, "frames 3");
	}

	public static AndroidJavaObject activity
	{
		get { return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"); }
	}
}
