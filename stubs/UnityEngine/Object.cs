// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). Unity can't run here; this holds only what the game calls, done plainly.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Base of every engine object: a name, and "alive" until destroyed (a destroyed object equals null).
	/// </summary>
	public class Object {
		private string objectName;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static implicit operator bool(Object o){
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b){
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b){
			return !(a == b);
		}

		public override bool Equals(object o){
			return base.Equals(o);
		}

		public override int GetHashCode(){
			return base.GetHashCode();
		}

		/// <summary>
		/// Destroyed at the end of the frame, as in Unity.
		/// </summary>
		public static void Destroy(Object o){
			UnityHost.toDestroy.Add(o);
		}

		public static void DontDestroyOnLoad(Object o){
			GameObject go = o is Component c ? c.gameObject : o as GameObject;
			go.transform.root.gameObject.persistent = true;
		}

		/// <summary>
		/// The first component of type T on an active object, in creation order.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object {
			return UnityHost.components.OfType<T>().FirstOrDefault(c => (c as Component).gameObject.activeInHierarchy);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool persistent;
		internal List<Component> components = new List<Component>();
		private bool active = true;

		public Transform transform { get; private set; }

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject(string name = "New Game Object"){
			this.name = name;
			UnityHost.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component {
			T c = System.Activator.CreateInstance<T>();
			c.gameObject = this;
			components.Add(c);
			UnityHost.components.Add(c);
			UnityHost.activate(c);
			return c;
		}

		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Activating runs Awake and OnEnable on what becomes active below; deactivating runs OnDisable.
		/// </summary>
		public void SetActive(bool value){
			if (active == value) {
				return;
			}
			active = value;
			foreach (Component c in UnityHost.components.Where(c => c.transform.isUnder(transform)).ToList()) {
				if (value) {
					UnityHost.activate(c);
				} else {
					UnityHost.deactivate(c);
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		private bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) {
					return;
				}
				isEnabled = value;
				if (value) {
					UnityHost.activate(this);
				} else {
					UnityHost.deactivate(this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, live, started;

		public Coroutine StartCoroutine(IEnumerator routine){
			return UnityHost.startCoroutine(this, routine);
		}
	}

	/// <summary>
	/// Position, z rotation and parent. The world position is the parent's plus the local one turned by
	/// the parent's z rotation.
	/// </summary>
	public class Transform : Component {
		private Transform parentTransform;
		private float angle;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
			}
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public Vector3 position {
			get {
				if (parentTransform == null) {
					return localPosition;
				}
				double rad = parentTransform.eulerAngles.z * System.Math.PI / 180;
				float cos = (float)System.Math.Cos(rad), sin = (float)System.Math.Sin(rad);
				Vector3 p = parentTransform.position;
				return new Vector3(p.x + localPosition.x * cos - localPosition.y * sin, p.y + localPosition.x * sin + localPosition.y * cos, p.z + localPosition.z);
			}
		}

		/// <summary>
		/// Only z turns; read back in 0..360 as Unity does.
		/// </summary>
		public Vector3 eulerAngles {
			get {
				float z = angle + (parentTransform == null ? 0 : parentTransform.eulerAngles.z);
				return new Vector3(0, 0, ((z % 360) + 360) % 360);
			}
			set { angle = value.z - (parentTransform == null ? 0 : parentTransform.eulerAngles.z); }
		}

		internal bool isUnder(Transform t){
			return this == t || (parentTransform != null && parentTransform.isUnder(t));
		}
	}
}
