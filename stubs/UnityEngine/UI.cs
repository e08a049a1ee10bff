// Stand-in for Unity's UI (UnityEngine.UI), events (UnityEngine.Events) and event system
// (UnityEngine.EventSystems). Unity can't run here: the components hold their values and the host
// presses buttons and ends edits.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {

	public class UnityEvent {
		private List<Action> listeners = new List<Action>();

		public void AddListener(Action call){
			listeners.Add(call);
		}

		public void Invoke(){
			foreach (Action call in listeners.ToArray()) {
				call();
			}
		}
	}

	public class UnityEvent<T> {
		private List<Action<T>> listeners = new List<Action<T>>();

		public void AddListener(Action<T> call){
			listeners.Add(call);
		}

		public void Invoke(T value){
			foreach (Action<T> call in listeners.ToArray()) {
				call(value);
			}
		}
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Text : MonoBehaviour {
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : MonoBehaviour {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Button : MonoBehaviour {
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}

	public class Slider : MonoBehaviour {
		public float value;
	}

	public class InputField : MonoBehaviour {
		public string text = "";
		public UnityEvent<string> onEndEdit = new UnityEvent<string>();
	}
}

namespace UnityEngine.EventSystems {

	public class EventSystem : MonoBehaviour {
		public GameObject currentSelectedGameObject;

		public static EventSystem current {
			get { return Object.FindObjectOfType<EventSystem>(); }
		}
	}
}
