// Stand-in for the Unity engine, which can't run here: not rebuilt, only the members that src/
// calls, so that the scripts run. Engine.RunFrame, outside Unity's API, runs one frame.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public static void Destroy (Object obj) { obj.destroyed = true; }
		public static void DontDestroyOnLoad (Object obj) { }
	}

	public class GameObject : Object {
		static readonly List<GameObject> scene = new List<GameObject> ();
		readonly List<MonoBehaviour> components = new List<MonoBehaviour> ();
		readonly string name;
		public GameObject (string name) { this.name = name; scene.Add (this); }
		public static GameObject Find (string name) { return scene.Find (o => o.name == name && !o.destroyed); }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		/// <summary>
		/// Calls Awake at once; Start waits for the object's first frame.
		/// </summary>
		public T AddComponent<T> () where T : MonoBehaviour, new() {
			T component = new T { gameObject = this };
			components.Add (component);
			Engine.behaviours.Add (component);
			Engine.Call (component, "Awake");
			return component;
		}
	}

	public class MonoBehaviour : Object {
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public void StartCoroutine (IEnumerator routine) { Engine.Start (this, routine, null); }
		public void StartCoroutine (string methodName) { Engine.Start (this, (IEnumerator) Engine.Call (this, methodName), methodName); }
		public void StopCoroutine (string methodName) { Engine.routines.RemoveAll (r => r.owner == this && r.name == methodName); }
		public static void print (object message) { Debug.Log (message); }
	}

	public static class Engine {
		internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator body; }
		internal static int frameCount;
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<Routine> routines = new List<Routine> ();

		/// <summary>
		/// Runs one frame: Start for each new component of a live object, then each coroutine that
		/// yielded null, or a WWW or AsyncOperation that is now done. True while coroutines run.
		/// </summary>
		public static bool RunFrame () {
			Thread.Sleep (10);
			frameCount++;
			Routine[] due = routines.ToArray ();
			foreach (MonoBehaviour behaviour in behaviours.ToArray ()) {
				if (!behaviour.started && !behaviour.gameObject.destroyed) {
					behaviour.started = true;
					Call (behaviour, "Start");
				}
			}
			foreach (Routine routine in due) {
				object wait = routine.body.Current;
				bool waiting = wait is WWW www && !www.isDone || wait is AsyncOperation op && !op.isDone;
				if (!waiting && routines.Contains (routine)) {
					Step (routine);
				}
			}
			return routines.Count > 0;
		}

		internal static object Call (MonoBehaviour target, string method) {
			MethodInfo info = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return info == null ? null : info.Invoke (target, null);
		}

		internal static void Start (MonoBehaviour owner, IEnumerator body, string name) {
			Routine routine = new Routine { owner = owner, name = name, body = body };
			routines.Add (routine);
			Step (routine);
		}

		static void Step (Routine routine) {
			try {
				if (routine.body.MoveNext ()) {
					return;
				}
			} catch (Exception e) {
				Debug.Log (e);
			}
			routines.Remove (routine);
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) { return ints.GetValueOrDefault (key); }
		public static void SetInt (string key, int value) { ints [key] = value; }
	}

	public static class Application {
		/// <summary>
		/// The device's browser is not rebuilt: the address is printed.
		/// </summary>
		public static void OpenURL (string url) { Console.WriteLine ("Open URL: " + url); }
		public static AsyncOperation LoadLevelAsync (string name) { return new AsyncOperation (); }
	}

	/// <summary>
	/// A scene load whose progress rises over four frames.
	/// </summary>
	public class AsyncOperation {
		readonly int frame = Engine.frameCount;
		public float progress { get { return Math.Min (1f, (Engine.frameCount - frame) / 4f); } }
		public bool isDone { get { return progress >= 1f; } }
	}

	/// <summary>
	/// An HTTP GET, never done in the frame that made it.
	/// </summary>
	public class WWW {
		static readonly HttpClient client = new HttpClient ();
		readonly int frame = Engine.frameCount;
		readonly Task request;
		byte[] bytes;
		public string error { get; private set; }

		public WWW (string url) {
			request = Task.Run (async () => {
				try {
					HttpResponseMessage response = await client.GetAsync (url);
					bytes = await response.Content.ReadAsByteArrayAsync ();
					if (!response.IsSuccessStatusCode) {
						error = (int) response.StatusCode + " " + response.ReasonPhrase;
					}
				} catch (Exception e) {
					error = e.Message;
				}
			});
		}

		public bool isDone { get { return request.IsCompleted && frame < Engine.frameCount; } }
		public string text { get { return bytes == null ? string.Empty : Encoding.UTF8.GetString (bytes); } }

		/// <summary>
		/// Takes the size from the PNG's header; the pixels are not decoded.
		/// </summary>
		public void LoadImageIntoTexture (Texture2D texture) {
			if (bytes != null && bytes.Length >= 24) {
				texture.width = BinaryPrimitives.ReadInt32BigEndian (bytes.AsSpan (16));
				texture.height = BinaryPrimitives.ReadInt32BigEndian (bytes.AsSpan (20));
			}
		}
	}

	public enum TextureFormat { DXT1 }

	public class Texture2D : Object {
		public int width { get; internal set; }
		public int height { get; internal set; }
		public Texture2D (int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
		}
	}

	public static class Random { }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager { }
}

namespace UnityEngine.UI {
	public class Slider : MonoBehaviour {
		public float value;
	}
}
