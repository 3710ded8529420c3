// Stand-in for the game engine's GameObject: components, tag, layer, active state and the lookups
// the game uses. Components added while the object is active are awoken at once.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool keptOnLoad;
		internal bool registered;
		Transform ownTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = AddComponent<Transform>();
			Engine.Register(this);
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = ownTransform.parent;
				return activeSelf && !isDestroyed && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		/// <summary>
		/// Reads whether the object is active in the scene; setting changes this object alone.
		/// </summary>
		public bool active
		{
			get { return activeInHierarchy; }
			set
			{
				activeSelf = value;
				Engine.ActivationChanged(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in ownTransform.Subtree())
			{
				t.gameObject.activeSelf = state;
			}
			Engine.ActivationChanged(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className)
		{
			Type type = Type.GetType(className);
			if (type == null)
			{
				Debug.LogError("Can't add component because class '" + className + "' doesn't exist!");
				return null;
			}
			return AddComponent(type);
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.owner = this;
			components.Add(component);
			Engine.ComponentAdded(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.isDestroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> result = new List<T>();
			foreach (Component c in components)
			{
				T typed = c as T;
				if (typed != null && !c.isDestroyed)
				{
					result.Add(typed);
				}
			}
			return result.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			List<T> result = new List<T>();
			foreach (Transform t in ownTransform.Subtree())
			{
				if (!includeInactive && !t.gameObject.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in t.gameObject.components)
				{
					T typed = c as T;
					if (typed != null && !c.isDestroyed)
					{
						result.Add(typed);
					}
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// Names are compared whole, so a path made of a parent name, a slash and a child name
		/// finds nothing, unlike Unity, whose Find accepts such paths.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.ActiveObjects())
			{
				if (go.name == name)
				{
					return go;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the named method, private ones included, on every script of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A message that no script takes is dropped without a word, unlike Unity, whose
			// default option logs an error that the message has no receiver.
			foreach (Component c in components.ToArray())
			{
				Engine.Send(c, methodName, value == null ? new object[0] : new object[] { value });
			}
		}
	}
}
