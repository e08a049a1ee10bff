// Stand-in for the UnionAssets FLE event dispatcher (a third-party plug-in): a small working dispatcher of
// named events with optional data.
using System;
using System.Collections.Generic;

/// <summary>
/// An event as the listeners get it.
/// </summary>
public class CEvent {
	public string name;
	public object data;
}

namespace UnionAssets.FLE {

	public class EventDispatcherBase {
		private Dictionary<string, List<Action<CEvent>>> listeners = new Dictionary<string, List<Action<CEvent>>>();

		public void addEventListener(string eventName, Action<CEvent> listener){
			if (!listeners.ContainsKey(eventName)) {
				listeners[eventName] = new List<Action<CEvent>>();
			}
			listeners[eventName].Add(listener);
		}

		/// <summary>
		/// Removing a listener that is not there does nothing.
		/// </summary>
		public void removeEventListener(string eventName, Action<CEvent> listener){
			if (listeners.ContainsKey(eventName)) {
				listeners[eventName].Remove(listener);
			}
		}

		public void dispatch(string eventName){
			dispatch(eventName, null);
		}

		public void dispatch(string eventName, object data){
			if (listeners.ContainsKey(eventName)) {
				CEvent e = new CEvent { name = eventName, data = data };
				foreach (Action<CEvent> listener in listeners[eventName].ToArray()) {
					listener(e);
				}
			}
		}
	}
}
