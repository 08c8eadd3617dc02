/*
 * Keeps one static table mapping event names to UnityEvent objects, so classes can subscribe and
 * broadcast by string. StartListening creates an entry on first use; StopListening and
 * TriggerEvent do nothing for unknown names.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace MoreMountains.InfiniteRunnerEngine
{
	

	/// <summary>
	/// 
	/// implementation of the observer pattern
	/// 
	/// In your class
	/// 
	/// Write in start() or awake()
	/// EventManager.StartListening ("changeEvent", ChangeEventName);
	/// 
	/// In other class
	/// EventManager.TriggerEvent ("changeEvent");
	/// 
	/// </summary>
	public static class EventManager
	{

		private static Dictionary<string,UnityEvent> eventDictionary;

		/// <summary>
		/// Creates the table lazily; each public method calls it first, so any of them may be used
		/// before the others.
		/// </summary>
		static void Init(){
			if (eventDictionary == null) {
				eventDictionary = new Dictionary<string, UnityEvent> ();
			}
		}
		public static void StartListening(string eventName, UnityAction listener){
			Init ();
			UnityEvent thisEvent = null;
			if (eventDictionary.TryGetValue (eventName, out thisEvent)) {
				thisEvent.AddListener (listener);
			} else {
				thisEvent = new UnityEvent ();
				thisEvent.AddListener (listener);
				eventDictionary.Add (eventName, thisEvent);
			}
		}

		public static void StopListening(string eventName, UnityAction listener){
			Init ();
			UnityEvent thisEvent = null;
			if (eventDictionary.TryGetValue (eventName, out thisEvent)) {
				thisEvent.RemoveListener (listener);
			}
		}

		public static void TriggerEvent(string eventName){
			Init ();
			UnityEvent thisEvent = null;
			// Names are matched exactly and case-sensitively, and every listener currently added
			// runs.
			if (eventDictionary.TryGetValue (eventName, out thisEvent)) {
				thisEvent.Invoke ();
			}
		}

	}


}
