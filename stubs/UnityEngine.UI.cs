// Stand-in for Unity's UI, events and scene manager: only the members that the scripts call.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public class UnityEvent {
		List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call) {
			listeners.Add (call);
		}

		public void RemoveAllListeners () {
			listeners.Clear ();
		}

		public void Invoke () {
			foreach (UnityAction call in listeners.ToArray ()) call ();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		string value;

		public string text {
			get { return value; }
			set {
				if (this.value != value) Engine.show (gameObject.name + ": " + value);
				this.value = value;
			}
		}
	}

	public class Image : Component {
		float fill = 1;

		public float fillAmount {
			get { return fill; }
			set {
				if (fill != value) Engine.show (gameObject.name + " fill " + value);
				fill = value;
			}
		}
	}

	public class Button : Component {
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>Takes effect at the end of the frame, with the builder that the host gave Engine.scenes.</summary>
		public static void LoadScene (string sceneName) {
			Engine.nextScene = sceneName;
		}
	}
}
