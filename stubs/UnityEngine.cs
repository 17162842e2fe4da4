// A plain stand-in for the Unity engine, which can't be had here: only the members that src/ and
// the example call, and Engine.Frame, which plays one frame of the scene in Unity's order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2();
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Quaternion
	{
		internal double z; // the turn about z in radians: the only one in 2D
		public static Quaternion identity => new Quaternion();
		public static Quaternion Euler(Vector3 angles) => new Quaternion { z = angles.z * Math.PI / 180 };
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Random
	{
		static System.Random random = new();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public enum KeyCode { Space }

	// The keys held in this frame, mapped as Unity's default axes: a/d Horizontal, s/w Vertical.
	public static class Input
	{
		public static string keys = "";
		static float Held(char key) => keys.Contains(key) ? 1 : 0;
		public static float GetAxis(string axis) => axis == "Horizontal" ? Held('d') - Held('a') : Held('w') - Held('s');
		/// <summary>
		/// Stays true in every frame that space is held, whatever key is asked. Unity gives true
		/// only in the frame the key goes down.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => Held(' ') > 0;
	}

	public class Object
	{
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject { tag = original.tag, layer = original.layer };
			copy.components = original.components.Select(c => c.CopyTo(copy)).ToList();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.scene.Add(copy);
			return copy;
		}

		public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);

		public static T FindObjectOfType<T>() => Engine.scene.SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal List<Component> components = new();
		/// <summary>
		/// The object is not in the scene until it is added to Engine.scene. Unity puts a new
		/// GameObject into the active scene.
		/// </summary>
		public GameObject() { AddComponent<Transform>(); }
		public Transform transform => GetComponent<Transform>();
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component CopyTo(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Unity sends its messages by name, to private methods too.
		internal void Send(string message, params object[] args) =>
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}

	public class Transform : Component
	{
		/// <summary>
		/// localScale starts at zero here, unlike Unity's (1, 1, 1).
		/// </summary>
		public Vector3 position, localScale;
		public Quaternion rotation;
		public Vector3 right => new Vector3((float)Math.Cos(rotation.z), (float)Math.Sin(rotation.z), 0);
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Animator : Component
	{
		public Dictionary<string, object> parameters = new();
		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class Font : Object
	{
	}

	public static class Engine
	{
		public static List<GameObject> scene = new();
		internal static List<GameObject> destroyed = new();

		public static void Frame()
		{
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			// What is put into the scene during this frame starts on the next.
			var scripts = scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var script in scripts.Where(s => !s.started))
			{
				script.started = true;
				script.Send("Start");
			}
			// FixedUpdate runs once a frame, with the same deltaTime as Update. Unity may run it
			// several times, or not at all, in a frame.
			scripts.ForEach(s => s.Send("FixedUpdate"));
			var bodies = scene.Where(g => g.GetComponent<Rigidbody2D>() != null).ToList();
			foreach (var body in bodies)
			{
				var move = body.GetComponent<Rigidbody2D>().velocity * Time.deltaTime;
				var p = body.transform.position;
				body.transform.position = new Vector3(p.x + move.x, p.y + move.y, p.z);
			}
			// A layer never touches itself, as if so set in the editor's collision matrix.
			for (int i = 0; i < bodies.Count; i++)
				for (int j = i + 1; j < bodies.Count; j++)
					if (bodies[i].layer != bodies[j].layer && (bodies[i].transform.position - bodies[j].transform.position).magnitude < 1)
					{
						// Sent in every frame that the bodies stay within 1 of each other. Unity
						// sends OnCollisionEnter2D only when contact begins.
						Touch(bodies[i], bodies[j]);
						Touch(bodies[j], bodies[i]);
					}
			scripts.ForEach(s => s.Send("Update"));
			scene.RemoveAll(destroyed.Contains);
			destroyed.Clear();
		}

		static void Touch(GameObject obj, GameObject other)
		{
			foreach (var script in obj.components.OfType<MonoBehaviour>())
				script.Send("OnCollisionEnter2D", new Collision2D { gameObject = other });
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
