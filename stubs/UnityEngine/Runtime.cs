// Stand-in for the Unity engine's cameras, physics, input, IMGUI, audio, assets and services, not
// the engine itself: only the members that the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>Orthographic, seeing orthographicSize units up and down from its centre.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		Vector3 Axis (float x, float y, float z)
		{
			return transform.rotation * new Vector3(x, y, z);
		}

		float HalfWidth
		{
			get { return orthographicSize * Screen.width / Screen.height; }
		}

		public Ray ScreenPointToRay (Vector3 position)
		{
			Vector3 origin = transform.position
				+ Axis(1, 0, 0) * ((position.x / Screen.width * 2 - 1) * HalfWidth)
				+ Axis(0, 1, 0) * ((position.y / Screen.height * 2 - 1) * orthographicSize);
			return new Ray(origin, Axis(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3((Vector3.Dot(d, Axis(1, 0, 0)) / HalfWidth + 1) / 2 * Screen.width,
				(Vector3.Dot(d, Axis(0, 1, 0)) / orthographicSize + 1) / 2 * Screen.height,
				Vector3.Dot(d, Axis(0, 0, 1)));
		}
	}

	/// <summary>A box of size around center, both in the object's own axes.</summary>
	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics
	{
		/// <summary>The nearest box collider on an active object of a layer in layerMask; a miss clears hitInfo.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = distance;
			foreach (GameObject go in Engine.Active())
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || (layerMask & (1 << go.layer)) == 0) continue;
				Quaternion inverse = go.transform.rotation.Inverse();
				Vector3 o = inverse * (ray.origin - go.transform.position) - box.center;
				Vector3 d = inverse * ray.direction;
				float near = 0, far = nearest;
				float[] oa = { o.x, o.y, o.z }, da = { d.x, d.y, d.z }, half = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (MathF.Abs(da[i]) < 1e-6f)
					{
						if (MathF.Abs(oa[i]) > half[i]) far = -1;
						continue;
					}
					float t1 = (-half[i] - oa[i]) / da[i], t2 = (half[i] - oa[i]) / da[i];
					near = MathF.Max(near, MathF.Min(t1, t2));
					far = MathF.Min(far, MathF.Max(t1, t2));
				}
				if (near > far || (hitInfo.transform != null && near >= nearest)) continue;
				nearest = near;
				hitInfo.transform = go.transform;
			}
			return hitInfo.transform != null;
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition
		{
			get { return Engine.Pointer; }
		}

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && Engine.pressed;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && Engine.released;
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return Engine.Width; }
		}

		public static int height
		{
			get { return Engine.Height; }
		}
	}

	public class GUISkin : Object
	{
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix = Matrix4x4.Scale(new Vector3(1, 1, 1));

		/// <summary>True in the frame the pointer is released inside the rect, as mapped through matrix.</summary>
		public static bool Button (Rect position, string text, string style)
		{
			Vector3 s = matrix.scale;
			Rect screen = new Rect(position.x * s.x, position.y * s.y, position.width * s.x, position.height * s.y);
			Engine.GuiButtons.Add(new KeyValuePair<string, Rect>(style, screen));
			return Engine.released && screen.Contains(new Vector2(Engine.Pointer.x, Screen.height - Engine.Pointer.y));
		}
	}

	public static class Time
	{
		public static float deltaTime
		{
			get { return Engine.Step; }
		}

		public static float fixedTime
		{
			get { return Engine.time; }
		}
	}

	public static class Random
	{
		/// <summary>max is excluded.</summary>
		public static int Range (int min, int max)
		{
			return max <= min ? min : Engine.random.Next(min, max);
		}
	}

	public struct Keyframe
	{
		public float time, value;

		public Keyframe (float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	/// <summary>Straight lines between the keys, flat before the first and after the last.</summary>
	public class AnimationCurve
	{
		readonly Keyframe[] keys;

		public AnimationCurve (params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public float Evaluate (float time)
		{
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
			return keys[keys.Length - 1].value;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip)
		{
			Engine.Log("sound: " + clip.name);
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer
	{
	}

	public static class Application
	{
		/// <summary>The scene changes after the current frame.</summary>
		public static void LoadLevel (string name)
		{
			Engine.pendingLevel = name;
		}

		public static void OpenURL (string url)
		{
			Engine.Log("open url: " + url);
		}

		public static void Quit ()
		{
			Engine.Log("quit");
			Engine.QuitRequested = true;
		}
	}

	public static class PlayerPrefs
	{
		public static int GetInt (string key, int defaultValue)
		{
			int value;
			return Engine.prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Engine.prefs[key] = value;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Engine.Log("log: " + message);
		}
	}

	public static class Resources
	{
		/// <summary>Assets here are blank placeholders, so there is nothing to unload.</summary>
		public static void UnloadUnusedAssets ()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	/// <summary>A real HTTP GET (through the http_proxy setting, if given); the frame loop waits for it.</summary>
	public class WWW
	{
		readonly string url;
		readonly Task<byte[]> request;

		public WWW (string url)
		{
			this.url = url;
			request = Fetch(url);
		}

		static async Task<byte[]> Fetch (string url)
		{
			using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
			using (HttpResponseMessage response = await client.GetAsync(url))
			{
				response.EnsureSuccessStatusCode();
				return await response.Content.ReadAsByteArrayAsync();
			}
		}

		internal void Wait ()
		{
			((IAsyncResult)request).AsyncWaitHandle.WaitOne();
		}

		public bool isDone
		{
			get { return request.IsCompleted; }
		}

		public string error
		{
			get { return request.IsFaulted ? request.Exception.InnerException.Message : null; }
		}

		public string text
		{
			get { return request.IsCompletedSuccessfully ? System.Text.Encoding.UTF8.GetString(request.Result) : string.Empty; }
		}

		/// <summary>A texture named after the downloaded file.</summary>
		public Texture2D texture
		{
			get { return new Texture2D { name = Path.GetFileName(new Uri(url).AbsolutePath) }; }
		}
	}
}

namespace UnityScript.Lang
{
	/// <summary>Stand-in for the UnityScript runtime's array; game declares one and never uses it.</summary>
	public class Array
	{
	}
}
