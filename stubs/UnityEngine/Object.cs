// Stand-in for Unity's objects (Object, GameObject, Component, Transform, Behaviour, MonoBehaviour): a scene of blank objects, made where the scripts ask for them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be copied here, unlike Unity, which also clones a component or
			// an asset.
			GameObject prefab = (GameObject)(Object)original;
			return (T)(Object)prefab.Copy(PlayerLoop.root.transform, prefab.name + "(Clone)");
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original);
			((GameObject)(Object)copy).transform.position = position;
			((GameObject)(Object)copy).transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Only a GameObject can be destroyed here; Unity also takes a component and removes
			// just that.
			PlayerLoop.destroyed.Add((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		public readonly Transform transform = new Transform();
		internal readonly bool inScene;
		internal readonly int cell = -1;
		readonly List<Component> components = new List<Component>();
		bool active = true;

		internal GameObject(string name, Transform parent, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			Add(transform);
			if(inScene){
				cell = PlayerLoop.made++;
				PlayerLoop.objects.Add(this);
			}
			if(parent != null)
				transform.SetParent(parent, false);
		}

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
		}

		public static GameObject Find(string name)
		{
			bool exists = false;
			foreach(GameObject o in PlayerLoop.objects){
				if(o.name == name){
					if(o.activeInHierarchy)
						return o;
					exists = true;
				}
			}
			// A name with no object at all makes a new, active one under the scene root, unlike
			// Unity, which gives null.
			return exists ? null : new GameObject(name, PlayerLoop.root.transform, true);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			// A missing component is added and returned, unlike Unity, which gives null.
			return components.Find(type.IsInstanceOfType) ?? Add((Component)Activator.CreateInstance(type));
		}

		public bool TryGetComponent<T>(out T component) where T : Component
		{
			component = (T)components.Find(c => c is T);
			return component != null;
		}

		Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if(inScene && component is MonoBehaviour)
				PlayerLoop.behaviours.Add((MonoBehaviour)component);
			return component;
		}

		internal GameObject Copy(Transform parent, string name)
		{
			GameObject copy = new GameObject(name, parent, true);
			copy.active = active;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			foreach(Component c in components){
				if(c != transform)
					copy.Add(c.Clone());
			}
			foreach(Transform child in transform.children)
				child.gameObject.Copy(copy.transform, child.gameObject.name);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		internal Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	// The stand-in keeps one space: local position and angles are the world ones.
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return position; } set { position = value; } }

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if(parent != null)
				parent.children.Remove(this);
			parent = p;
			p.children.Add(this);
		}

		public Transform Find(string n)
		{
			// A missing child is made, unlike Unity, which gives null.
			return children.Find(c => c.gameObject.name == n) ?? new GameObject(n, this, gameObject.inScene).transform;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			PlayerLoop.Run(routine);
		}

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}
}
