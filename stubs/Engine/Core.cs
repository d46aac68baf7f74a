// Stands in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed; }
		public static implicit operator bool (Object o) { return !IsNull (o); }
		public static bool operator == (Object a, Object b) { return IsNull (a) ? IsNull (b) : !IsNull (b) && ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object other ? this == other : o == null && IsNull (this); }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static void Destroy (Object obj) { Engine.QueueDestroy (obj); }
		public static T Instantiate<T> (T original) where T : Object { return (T)Engine.Clone (original); }
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name, params Type[] types) {
			this.name = name;
			transform = Array.IndexOf (types, typeof (RectTransform)) >= 0 ? new RectTransform () : new Transform ();
			Attach (transform);
			Engine.objects.Add (this);
			foreach (Type t in types) {
				AddComponent (t);
			}
		}

		internal void Attach (Component c) {
			c.gameObject = this;
			components.Add (c);
			Engine.components.Add (c);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			active = value;
			if (value) {
				Engine.AwakeTree (this);
			}
		}

		public T GetComponent<T> () {
			foreach (Component c in components) {
				if (c is T t && !c.destroyed) {
					return t;
				}
			}
			return default (T);
		}

		public T GetComponentInChildren<T> () {
			if (!activeInHierarchy) {
				return default (T);
			}
			T found = GetComponent<T> ();
			for (int i = 0; found == null && i < transform.childCount; i++) {
				found = transform.GetChild (i).gameObject.GetComponentInChildren<T> ();
			}
			return found;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type type) {
			if (typeof (Transform).IsAssignableFrom (type)) {
				return transform;
			}
			Component c = (Component)Activator.CreateInstance (type);
			Attach (c);
			Engine.AwakeTree (this);
			return c;
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find (o => !o.destroyed && o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.Step (c);
			return c;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int steppedFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction {
		public virtual bool isDone { get { return true; } }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent { get { return parentTransform; } set { SetParent (value, true); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		public int GetSiblingIndex () { return parentTransform == null ? 0 : parentTransform.children.IndexOf (this); }

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); } }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale (parentTransform.lossyScale, localPosition); }
			set { localPosition = parentTransform == null ? value : Divide (value - parentTransform.position, parentTransform.lossyScale); }
		}

		static Vector3 Divide (Vector3 a, Vector3 b) {
			return new Vector3 (b.x == 0 ? a.x : a.x / b.x, b.y == 0 ? a.y : a.y / b.y, b.z == 0 ? a.z : a.z / b.z);
		}

		public void SetParent (Transform newParent, bool worldPositionStays) {
			Vector3 world = position;
			Vector3 scale = lossyScale;
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add (this);
			}
			if (worldPositionStays) {
				position = world;
				localScale = newParent == null ? scale : Divide (scale, newParent.lossyScale);
			}
			Engine.AwakeTree (gameObject);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta = new Vector2 (100, 100);
		public Rect rect { get { return new Rect (-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}
}
