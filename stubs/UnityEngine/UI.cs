// The engine stand-in's UI and events (see Engine.cs): what the scripts and the player call, nothing drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	public class UnityEvent {
		List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call) {
			listeners.Add (call);
		}

		public void Invoke () {
			foreach (UnityAction tempCall in listeners.ToArray ()) {
				tempCall ();
			}
		}
	}

	public class UnityEvent<T0> {
		List<UnityAction<T0>> listeners = new List<UnityAction<T0>> ();

		public void AddListener (UnityAction<T0> call) {
			listeners.Add (call);
		}

		public void Invoke (T0 arg0) {
			foreach (UnityAction<T0> tempCall in listeners.ToArray ()) {
				tempCall (arg0);
			}
		}
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Text : MonoBehaviour {
		public string text { get; set; } = string.Empty;
	}

	public class Image : MonoBehaviour {
		public Sprite sprite { get; set; }
	}

	public class Button : MonoBehaviour {
		public UnityEvent onClick { get; set; } = new UnityEvent ();

		internal override Component clone () {
			Button tempClone = (Button)base.clone ();
			tempClone.onClick = new UnityEvent ();
			return tempClone;
		}
	}

	public class InputField : MonoBehaviour {
		string value = string.Empty;
		public Text textComponent { get; set; }
		public UnityEvent<string> onValueChanged { get; set; } = new UnityEvent<string> ();

		public string text {
			get { return value; }
			set {
				this.value = value;
				if (textComponent) {
					textComponent.text = value;
				}
				// Unlike Unity, whose InputField returns early when the new text equals the
				// current one, this stub fires onValueChanged on every assignment, even when the
				// same string is set again.
				onValueChanged.Invoke (value);
			}
		}
	}

	public class Toggle : MonoBehaviour {
		bool value;
		public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool> ();

		public bool isOn {
			get { return value; }
			set {
				if (this.value != value) {
					this.value = value;
					onValueChanged.Invoke (value);
				}
			}
		}
	}
}
