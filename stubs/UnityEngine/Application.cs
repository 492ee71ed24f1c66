// Stand-in for the Unity engine, not the engine itself: the frame loop, Invoke and coroutines,
// and levels, which the host registers by name as code that makes their objects.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static bool building;
		private static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		private static string next;
		private static AsyncOperation nextOperation;
		internal static double now;
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();

		public static string loadedLevelName;

		/// <summary>Host side: the code that makes a level's objects.</summary>
		public static void RegisterLevel(string name, Action make)
		{
			levels[name] = make;
		}

		public static void LoadLevel(string name)
		{
			next = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			next = name;
			return nextOperation = new AsyncOperation();
		}

		/// <summary>Host side: one frame of Time.deltaTime; a level asked for is loaded after it.</summary>
		public static void RunFrame()
		{
			now += Time.deltaTime;
			Each("Start");
			// FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero or
			// more times per frame on its fixed timestep.
			Each("FixedUpdate");
			Each("Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.at > now + 1e-6 || !invokes.Contains(i))
					continue;
				if (i.repeat < 0)
					invokes.Remove(i);
				else
					i.at += i.repeat;
				i.owner.Send(i.method, null);
			}
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> c in coroutines.ToArray())
			{
				AsyncOperation wait = c.Value.Current as AsyncOperation;
				// Any yielded value other than an AsyncOperation, WaitForSeconds included, resumes
				// on the next frame here, unlike Unity, which waits the given time.
				if ((wait == null || wait.isDone) && coroutines.Contains(c) && !c.Value.MoveNext())
					coroutines.Remove(c);
			}
			Each("LateUpdate");
			if (next != null)
				Load();
		}

		private static void Each(string method)
		{
			foreach (GameObject g in scene.ToArray())
			{
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || !b.awoken || !b.enabled || !g.active || b.started != (method != "Start"))
						continue;
					b.started = true;
					b.Send(method, null);
				}
			}
		}

		private static void Load()
		{
			string name = next;
			AsyncOperation operation = nextOperation;
			next = null;
			nextOperation = null;
			Action make;
			if (!levels.TryGetValue(name, out make))
			{
				Console.Error.WriteLine("Level '" + name + "' is not registered");
				return;
			}
			foreach (GameObject g in scene.ToArray())
				if (!g.kept)
					g.Remove();
			building = true;
			make();
			building = false;
			loadedLevelName = name;
			foreach (GameObject g in scene.ToArray())
				g.Wake();
			if (operation != null)
				operation.isDone = true;
		}

		internal static void Forget(GameObject g)
		{
			invokes.RemoveAll(i => i.owner.gameObject == g);
			coroutines.RemoveAll(c => c.Key.gameObject == g);
		}
	}

	internal class Invocation
	{
		public MonoBehaviour owner;
		public string method;
		public double at;
		public float repeat;
	}

	public class AsyncOperation
	{
		public bool isDone;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, -1);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Invocation i = new Invocation();
			i.owner = this;
			i.method = methodName;
			i.at = Application.now + time;
			i.repeat = repeatRate;
			Application.invokes.Add(i);
		}

		public void CancelInvoke(string methodName)
		{
			Application.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return Application.invokes.Exists(i => i.owner == this && i.method == methodName);
		}

		/// <summary>Runs the routine up to its first yield now, then once a frame; an AsyncOperation is waited for.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Application.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}
	}
}
