// Stand-in for the Unity engine's player loop, not the engine itself: it holds the scenes that the
// host builds, runs frames (Awake, Start, OnMouseUp, Update, coroutines, LateUpdate, OnGUI), keeps
// the pointer, and writes the one event log of what the game does outside itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Scene builders by name; the host registers them.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public const float Step = 1f / 30f;
		public const int Width = 800, Height = 550;
		public static string Scene;
		public static bool QuitRequested;
		/// <summary>Where the pointer rests when no finger is on the screen.</summary>
		public static readonly Vector3 Away = new Vector3(-1000, -1000, 0);
		/// <summary>Where the pointer is, in screen pixels from the bottom left.</summary>
		public static Vector3 Pointer = Away;
		/// <summary>The IMGUI buttons drawn in the last frame: style and rect in screen pixels from the top left.</summary>
		public static readonly List<KeyValuePair<string, Rect>> GuiButtons = new List<KeyValuePair<string, Rect>>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
		internal static System.Random random = new System.Random();
		internal static bool pressed, released;
		internal static float time;
		internal static string pendingLevel;
		static int frame;
		static GameObject pressTarget;
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<string> events = new List<string>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public int frame;
		}

		public static void Log (string line)
		{
			events.Add(line);
		}

		/// <summary>The events logged since the last call.</summary>
		public static List<string> TakeEvents ()
		{
			List<string> taken = new List<string>(events);
			events.Clear();
			return taken;
		}

		/// <summary>The active objects, in creation order.</summary>
		public static List<GameObject> Active ()
		{
			return objects.FindAll(go => go.activeInHierarchy);
		}

		/// <summary>Makes an object outside every scene: never found or updated, only copied.</summary>
		public static GameObject Prefab (string name)
		{
			GameObject go = new GameObject(name);
			objects.Remove(go);
			return go;
		}

		/// <summary>Forgets every object, event, setting and the time, as a new start of the program.</summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			events.Clear();
			prefs.Clear();
			GuiButtons.Clear();
			pendingLevel = null;
			pressTarget = null;
			QuitRequested = false;
			time = 0;
			Pointer = Away;
		}

		/// <summary>Every object not kept goes, then the named scene is built and woken.</summary>
		public static void Load (string name)
		{
			foreach (GameObject go in objects.FindAll(go => !go.Root().kept)) Remove(go);
			GuiButtons.Clear();
			pressTarget = null;
			Scene = name;
			Log("scene: " + name);
			int first = objects.Count;
			Scenes[name]();
			foreach (GameObject go in objects.GetRange(first, objects.Count - first)) Awake(go);
		}

		/// <summary>Runs one frame; down and up say that the pointer button was pressed or released in it.</summary>
		public static void Frame (bool down = false, bool up = false)
		{
			frame++;
			pressed = down;
			released = up;
			for (bool more = true; more; )
			{
				more = false;
				foreach (MonoBehaviour b in Behaviours())
				{
					if (b.started) continue;
					b.started = more = true;
					Call(b, "Start");
				}
			}
			if (pressed)
			{
				RaycastHit hit;
				pressTarget = PointerHit(out hit) ? hit.transform.gameObject : null;
			}
			if (released && pressTarget != null)
			{
				foreach (Component c in pressTarget.components.ToArray())
					if (c is MonoBehaviour) Call((MonoBehaviour)c, "OnMouseUp");
				pressTarget = null;
			}
			foreach (MonoBehaviour b in Behaviours()) Call(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.frame == frame) continue;
				if (c.routine.Current is WWW) ((WWW)c.routine.Current).Wait();
				if (c.owner.gameObject.destroyed || !Advance(c.routine)) coroutines.Remove(c);
			}
			foreach (MonoBehaviour b in Behaviours()) Call(b, "LateUpdate");
			GuiButtons.Clear();
			foreach (MonoBehaviour b in Behaviours())
			{
				GUI.matrix = Matrix4x4.Scale(new Vector3(1, 1, 1));
				Call(b, "OnGUI");
			}
			foreach (Object o in pendingDestroy)
			{
				if (o is GameObject) Remove((GameObject)o);
				else ((Component)o).gameObject.components.Remove((Component)o);
			}
			pendingDestroy.Clear();
			pressed = released = false;
			time += Step;
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		static List<MonoBehaviour> Behaviours ()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Active())
				foreach (Component c in go.components)
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		/// <summary>What the pointer is over, through the scene's first active camera, on every layer.</summary>
		internal static bool PointerHit (out RaycastHit hit)
		{
			hit = new RaycastHit();
			Camera camera = FirstCamera();
			return camera != null && Physics.Raycast(camera.ScreenPointToRay(Pointer), out hit, float.PositiveInfinity, ~0);
		}

		public static Camera FirstCamera ()
		{
			foreach (GameObject go in Active())
			{
				Camera camera = go.GetComponent<Camera>();
				if (camera != null) return camera;
			}
			return null;
		}

		static void Remove (GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
			go.destroyed = true;
			objects.Remove(go);
			coroutines.RemoveAll(c => c.owner.gameObject == go);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		internal static void Destroy (Object o)
		{
			pendingDestroy.Add(o);
		}

		static void Awake (GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour) Call((MonoBehaviour)c, "Awake");
		}

		/// <summary>A copy of the original's object named "X(Clone)", its components' public fields copied, then woken.</summary>
		internal static Object Instantiate (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.activeSelf = source.activeSelf;
			clone.transform.localPosition = position ?? source.transform.localPosition;
			clone.transform.localRotation = rotation ?? source.transform.localRotation;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					object value = f.GetValue(c);
					// Non-generic collections are not serialized by the engine, so the copy keeps its own.
					if (value is ICollection && !(value is Array) && !f.FieldType.IsGenericType) continue;
					f.SetValue(copy, value is Array ? ((Array)value).Clone() : value);
				}
				clone.Add(copy);
			}
			Awake(clone);
			return original is GameObject ? (Object)clone : clone.components[source.components.IndexOf((Component)original)];
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			if (Advance(routine)) coroutines.Add(new Coroutine { owner = owner, routine = routine, frame = frame });
		}

		static bool Advance (IEnumerator routine)
		{
			try
			{
				return routine.MoveNext();
			}
			catch (Exception e)
			{
				Log("error: " + e.GetType().Name + ": " + e.Message);
				return false;
			}
		}

		/// <summary>Calls a script's message method if it has one; an exception is logged and the frame goes on, as in the engine.</summary>
		internal static void Call (MonoBehaviour b, string name)
		{
			if (b.gameObject.destroyed || !b.gameObject.activeInHierarchy) return;
			string key = b.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null) return;
			try
			{
				object result = m.Invoke(b, null);
				if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Log("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + key);
			}
		}
	}
}
