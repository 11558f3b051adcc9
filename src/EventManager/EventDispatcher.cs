using System;
using System.Collections.Generic;
using UnityEngine;

namespace EventManager
{
	// Listeners per event id. PostEvent calls every listener of that id at once, in the order
	// they were registered; listeners whose object has been destroyed are dropped first.
	public static class EventDispatcher
	{
		static Dictionary<eEventID, List<Action<MonoBehaviour, object>>> listeners = new Dictionary<eEventID, List<Action<MonoBehaviour, object>>>();

		public static void RegisterListener(eEventID eventID, Action<MonoBehaviour, object> callback)
		{
			List<Action<MonoBehaviour, object>> list;
			if (!listeners.TryGetValue(eventID, out list))
			{
				list = new List<Action<MonoBehaviour, object>>();
				listeners.Add(eventID, list);
			}
			list.Add(callback);
		}

		public static void RemoveListener(eEventID eventID, Action<MonoBehaviour, object> callback)
		{
			List<Action<MonoBehaviour, object>> list;
			if (listeners.TryGetValue(eventID, out list))
			{
				list.Remove(callback);
			}
		}

		public static void PostEvent(eEventID eventID, MonoBehaviour sender, object param)
		{
			List<Action<MonoBehaviour, object>> list;
			if (!listeners.TryGetValue(eventID, out list))
			{
				return;
			}
			list.RemoveAll(callback => callback.Target is UnityEngine.Object && (UnityEngine.Object)callback.Target == null);
			foreach (Action<MonoBehaviour, object> callback in list.ToArray())
			{
				callback(sender, param);
			}
		}
	}
}
