// Stand-in for the phone's Android activity (coins store, billing, analytics, ads), reached the
// way Unity reaches it. It keeps the coins and the store's state and records every call; billing
// answers unpaid: no purchase succeeds and onPurchaseSuccess is never sent from here. As on the
// phone, its coins last from one run to the next: it keeps them through the PlayerPrefs stand-in,
// under a key of its own that the game never reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaClass
	{
		private static AndroidJavaObject activity;

		public AndroidJavaClass(string className)
		{
			if (className != "com.unity3d.player.UnityPlayer")
				throw new ArgumentException("no Java class " + className);
		}

		public T GetStatic<T>(string fieldName)
		{
			if (fieldName != "currentActivity")
				throw new ArgumentException("no static field " + fieldName);
			if (activity == null)
				activity = new AndroidJavaObject { gem = PlayerPrefs.GetInt(AndroidJavaObject.gemKey) };
			return (T)(object)activity;
		}
	}

	public class AndroidJavaObject
	{
		internal const string gemKey = "activity.gem";
		private static readonly string[] recordedOnly = { "callBilling", "flurryLogEvent", "flurryLog", "internalHideFeatureView", "_internalHideFullScreenSmall" };

		/// <summary>Host side: the activity's coins, whether its store is open, and every call it took.</summary>
		public int gem;
		public bool storeOpen;
		public List<string> calls = new List<string>();

		internal AndroidJavaObject()
		{
		}

		public void Call(string methodName, params object[] args)
		{
			Call<object>(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			calls.Add(methodName + "(" + string.Join(",", args) + ")");
			if (methodName == "getGem")
				return (T)(object)gem;
			if (methodName == "setGem")
			{
				gem = (int)args[0];
				PlayerPrefs.SetInt(gemKey, gem);
				PlayerPrefs.Save();
			}
			else if (methodName == "createStore" || methodName == "disposeIAP")
				storeOpen = methodName == "createStore";
			else if (Array.IndexOf(recordedOnly, methodName) < 0)
				throw new MissingMethodException("the activity has no method " + methodName);
			return default(T);
		}
	}
}
