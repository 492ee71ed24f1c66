// Stand-in for the Unity engine, not the engine itself: the object model (objects, components,
// transforms) as the game's scripts use it, written from their calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>Destroys a GameObject with its children, at once.</summary>
		public static void Destroy(Object obj)
		{
			((GameObject)obj).Remove();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// Any object is kept here, and its children with it, unlike Unity, which applies this
			// only to root objects and warns otherwise.
			GameObject g = target as GameObject ?? ((Component)target).gameObject;
			g.keep = true;
		}

		/// <summary>Clones a GameObject with its children and components into the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The clone keeps the original's name, unlike Unity, which appends "(Clone)". Find by
			// the prefab's name therefore also finds clones.
			GameObject g = GameObject.Clone((GameObject)original, null);
			g.transform.position = position;
			g.transform.rotation = rotation;
			g.Wake();
			return g;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep, prefab, destroyed;
		private bool self = true;
		public Transform transform;
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Application.scene.Add(this);
		}

		/// <summary>Host side: takes the object and its children out of the scene, as a prefab.</summary>
		public GameObject MakePrefab()
		{
			prefab = true;
			Application.scene.Remove(this);
			foreach (Transform child in transform.children)
				child.gameObject.MakePrefab();
			return this;
		}

		public bool active
		{
			get { return !destroyed && self && (transform.parent == null || transform.parent.gameObject.active); }
			set { self = value; Wake(); }
		}

		public void SetActiveRecursively(bool state)
		{
			self = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
			Wake();
		}

		internal bool kept
		{
			get { return keep || (transform.parent != null && transform.parent.gameObject.kept); }
		}

		/// <summary>Awakes the components of this object and its children that are active and not yet awake.</summary>
		internal void Wake()
		{
			if (Application.building || prefab || !active)
				return;
			foreach (Component c in components.ToArray())
			{
				if (c.awoken || destroyed)
					continue;
				c.awoken = true;
				c.Send("Awake", null);
			}
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Wake();
		}

		internal void Remove()
		{
			if (destroyed)
				return;
			// Removal is immediate here: the object leaves the scene and OnDestroy runs now,
			// unlike Unity, which destroys it at the end of the frame.
			destroyed = true;
			Application.scene.Remove(this);
			Application.Forget(this);
			foreach (Component c in components.ToArray())
				if (c.awoken)
					c.Send("OnDestroy", null);
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Remove();
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject g = new GameObject(original.name);
			g.self = original.self;
			g.layer = original.layer;
			g.transform.parent = parent;
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components)
			{
				if (c is Transform)
					continue;
				// Components are copied field by field, so a reference to another object of the
				// original still points at the original, unlike Unity, which remaps references
				// within the cloned hierarchy to the clone.
				Component copy = c.Copy();
				copy.gameObject = g;
				copy.awoken = copy.started = false;
				g.components.Add(copy);
			}
			foreach (Transform child in original.transform.children)
				Clone(child.gameObject, g.transform);
			return g;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Wake();
			return c;
		}

		/// <summary>Calls the named method, public or private, on each component that has it.</summary>
		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			foreach (Component c in components.ToArray())
				found |= c.Send(methodName, new object[] { value });
			// A message that no component takes throws here, unlike Unity's default, which logs an
			// error and goes on.
			if (!found)
				throw new MissingMethodException(name + " has no receiver for " + methodName);
		}

		/// <summary>The first active object of that name in the scene.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Application.scene)
				if (g.name == name && g.active)
					return g;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Copy()
		{
			return (Component)MemberwiseClone();
		}

		/// <summary>Calls a method of this component by name; an exception is logged, as the engine does.</summary>
		internal bool Send(string method, object[] args)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			try
			{
				m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(GetType().Name + "." + method + ": " + e.InnerException);
			}
			return true;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>Turns by Euler angles in degrees about the local axes.</summary>
		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		/// <summary>Turns about a local axis by an angle in radians.</summary>
		public void RotateAroundLocal(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle * 180f / (float)Math.PI, axis);
		}
	}
}
