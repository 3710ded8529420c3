// Stand-in for the game engine's UnityEngine.Object: a named object that compares equal to null
// once destroyed, with Instantiate, Destroy, FindObjectOfType and DontDestroyOnLoad.
using System;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;
		internal bool isDestroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.isDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
			{
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		/// <summary>
		/// Only prefabs from Resources.Load are instantiated here: each call builds a fresh copy.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			Prefab prefab = original as Prefab;
			if (IsNull(prefab))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			return prefab.Instantiate();
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
			{
				Engine.DestroyLater(obj);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj))
			{
				Engine.DestroyNow(obj);
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.ActiveObjects())
			{
				Component found = go.GetComponent(type);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Component component = target as Component;
			GameObject go = component != null ? component.gameObject : target as GameObject;
			if (go != null)
			{
				go.transform.root.gameObject.keptOnLoad = true;
			}
		}
	}
}
