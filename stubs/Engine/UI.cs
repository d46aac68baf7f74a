// Stands in for the Unity engine's UI (Image, Text, Button, Toggle), its events and its scene manager.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {

	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	public abstract class UnityEventBase {
		protected List<Delegate> calls = new List<Delegate> ();


		// A copy for Instantiate, with each listener handed over by the map.
		internal UnityEventBase Copy (Func<Delegate, Delegate> map) {
			UnityEventBase copy = (UnityEventBase)Activator.CreateInstance (GetType ());
			copy.calls = calls.ConvertAll (d => map (d));
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase {
		public void AddListener (UnityAction call) { calls.Add (call); }

		public void Invoke () {
			foreach (Delegate d in calls.ToArray ()) {
				((UnityAction)d) ();
			}
		}
	}

	public class UnityEvent<T0> : UnityEventBase {
		public void AddListener (UnityAction<T0> call) { calls.Add (call); }

		public void Invoke (T0 arg0) {
			foreach (Delegate d in calls.ToArray ()) {
				((UnityAction<T0>)d) (arg0);
			}
		}
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Image : Behaviour {
		public Sprite sprite;
		public Sprite overrideSprite;
		public Color color = Color.white;
	}

	public class Text : Behaviour {
		public string text = string.Empty;
	}

	public class Selectable : Behaviour {
		public bool interactable = true;
		public Image image;
	}

	public class Button : Selectable {
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}

	public class Toggle : Selectable {
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent ();
		bool on = true;

		// As in the engine, a change of state fires onValueChanged.
		public bool isOn {
			get { return on; }
			set {
				if (on != value) {
					on = value;
					onValueChanged.Invoke (value);
				}
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager { }
}
