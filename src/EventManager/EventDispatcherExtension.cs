/*
 * Lets any MonoBehaviour register, remove and post events through the static EventDispatcher,
 * passing itself as the sender when posting.
 */
using System;
using UnityEngine;

namespace EventManager
{
	public static class EventDispatcherExtension
	{
		/// <summary>
		/// The sender is not passed on; listeners are keyed by event ID alone.
		/// </summary>
		public static void RegisterListener(this MonoBehaviour sender, eEventID eventID, Action<MonoBehaviour, object> callback)
		{
			EventDispatcher.RegisterListener(eventID, callback);
		}

		public static void RemoveListener(this MonoBehaviour sender, eEventID eventID, Action<MonoBehaviour, object> callback)
		{
			EventDispatcher.RemoveListener(eventID, callback);
		}

		public static void PostEvent(this MonoBehaviour sender, eEventID eventID, object param)
		{
			EventDispatcher.PostEvent(eventID, sender, param);
		}

		/// <summary>
		/// Posts with a null parameter.
		/// </summary>
		public static void PostEvent(this MonoBehaviour sender, eEventID eventID)
		{
			EventDispatcher.PostEvent(eventID, sender, null);
		}
	}
}
