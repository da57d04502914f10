// Stand-in for Unity's player loop: the loaded scene, its 16 x 16 pixel screen cells and its frames, driven by a host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public static readonly Dictionary<string, Type[]> scenes = new Dictionary<string, Type[]>();
		public static GameObject root;
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		internal static int made;
		internal static string levelToLoad;
		static List<KeyValuePair<IEnumerator, int>> routines = new List<KeyValuePair<IEnumerator, int>>();
		static int frame;

		public static void Load(string scene)
		{
			objects = new List<GameObject>();
			behaviours = new List<MonoBehaviour>();
			routines = new List<KeyValuePair<IEnumerator, int>>();
			made = 0;
			Application.loadedLevelName = scene;
			root = new GameObject(scene, null, true);
			foreach(Type script in scenes[scene])
				root.GetComponent(script);
		}

		public static void Frame()
		{
			frame++;
			// Start and Update reach every listed behaviour, even a disabled one or one on an
			// inactive object, unlike Unity, which skips them.
			foreach(MonoBehaviour b in behaviours.ToArray()){
				if(!b.started){
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach(MonoBehaviour b in behaviours.ToArray())
				Call(b, "Update");
			foreach(KeyValuePair<IEnumerator, int> r in routines.ToArray()){
				if(r.Value < frame){
					routines.Remove(r);
					Run(r.Key);
				}
			}
			// Removing an object here leaves its coroutines running, unlike Unity, which stops a
			// destroyed behaviour's coroutines.
			foreach(GameObject o in destroyed)
				Remove(o.transform);
			destroyed.Clear();
			Input.touches = new Touch[0];
			Input.keyDown = KeyCode.None;
			if(levelToLoad != null){
				Load(levelToLoad);
				levelToLoad = null;
			}
		}

		// An object of that name, active or not, else the one GameObject.Find makes.
		public static GameObject Lookup(string name)
		{
			return GameObject.Find(name) ?? objects.Find(o => o.name == name);
		}

		public static Vector2 Centre(GameObject o)
		{
			int columns = Screen.width / 16;
			return new Vector2(o.cell % columns * 16 + 8, o.cell / columns * 16 + 8);
		}

		internal static GameObject At(Vector2 point)
		{
			if(point.x < 0 || point.y < 0 || point.x >= Screen.width || point.y >= Screen.height)
				return null;
			int cell = (int)(point.x / 16) + (int)(point.y / 16) * (Screen.width / 16);
			return objects.Find(o => o.cell == cell && o.activeInHierarchy);
		}

		// Runs a coroutine to its next yield; it goes on in the next frame (a WWW it waits for is done at once).
		internal static void Run(IEnumerator routine)
		{
			if(routine.MoveNext())
				routines.Add(new KeyValuePair<IEnumerator, int>(routine, frame));
		}

		static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m != null)
				m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		static void Remove(Transform t)
		{
			foreach(Transform child in t.children.ToArray())
				Remove(child);
			objects.Remove(t.gameObject);
			behaviours.RemoveAll(b => b.gameObject == t.gameObject);
			if(t.parent != null)
				t.parent.children.Remove(t);
		}
	}
}
