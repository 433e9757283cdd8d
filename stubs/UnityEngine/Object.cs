// Stand-in for the Unity engine: Object (Unity's equality, Instantiate, Destroy), Component, Behaviour and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static int lastInstanceId;
		private int instanceId = ++lastInstanceId;
		private string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public int GetInstanceID() { return instanceId; }

		private static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		// A destroyed Object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return instanceId; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>
		/// A GameObject is copied with its tree and components and joins the scene (a component:
		/// its GameObject, giving back the copy's component); any other Object is copied member by
		/// member. Names are kept. A copy given a parent is placed under it with the original's local
		/// position.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent = null) where T : Object
		{
			if (original is GameObject || original is Component)
			{
				return (T)Cloner.CloneTree(original, parent);
			}
			T copy = (T)original.MemberwiseClone();
			copy.instanceId = ++lastInstanceId;
			return copy;
		}

		/// <summary>
		/// Immediate: a GameObject is deactivated (OnDisable), taken out of the scene and marked
		/// destroyed with its tree; a component is disabled and removed; an asset is marked destroyed.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj))
			{
				return;
			}
			if (obj is GameObject gameObject)
			{
				EngineLoop.DestroyGameObject(gameObject);
			}
			else if (obj is Component component)
			{
				EngineLoop.DestroyComponent(component);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		/// <summary>Copies GameObject trees for Instantiate, remapping references inside the tree.</summary>
		private static class Cloner
		{
			private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

			// Copies the tree of original (a GameObject or a component) and returns the copy of original.
			public static Object CloneTree(Object original, Transform parent)
			{
				Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				List<GameObject> originals = new List<GameObject>();
				GameObject source = original is Component component ? component.gameObject : (GameObject)original;
				GameObject copy = CopyObjects(source, parent, map, originals);
				foreach (GameObject sourceObject in originals)
				{
					foreach (Component sourceComponent in sourceObject.components)
					{
						CopyFields(sourceComponent, (Component)map[sourceComponent], map);
					}
				}
				EngineLoop.EnterScene(copy);
				return (Object)map[original];
			}

			// Makes the copied GameObjects and their (empty) components, parent before children.
			private static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<object, object> map, List<GameObject> originals)
			{
				GameObject copy = new GameObject(source.name, source.transform is RectTransform, source.activeSelf);
				copy.tag = source.tag;
				copy.layer = source.layer;
				map[source] = copy;
				originals.Add(source);
				Transform transform = copy.transform;
				transform.SetParentRaw(parent);
				transform.CopyLocal(source.transform);
				map[source.transform] = transform;
				foreach (Component component in source.components)
				{
					if (component != source.transform)
					{
						Component componentCopy = (Component)Activator.CreateInstance(component.GetType());
						componentCopy.owner = copy;
						copy.components.Add(componentCopy);
						map[component] = componentCopy;
					}
				}
				foreach (Transform child in source.transform.children)
				{
					CopyObjects(child.gameObject, transform, map, originals);
				}
				return copy;
			}

			private static void CopyFields(Component source, Component target, Dictionary<object, object> map)
			{
				if (source is Behaviour behaviour)
				{
					((Behaviour)target).enabledSelf = behaviour.enabledSelf;
				}
				foreach (FieldInfo field in Fields(source.GetType()))
				{
					field.SetValue(target, Remap(field.GetValue(source), map));
				}
				target.Copied();
			}

			private static object Remap(object value, Dictionary<object, object> map)
			{
				if (value == null)
				{
					return null;
				}
				if (value is Object && map.TryGetValue(value, out object mapped))
				{
					return mapped;
				}
				if (value is Array array)
				{
					Array arrayCopy = (Array)array.Clone();
					for (int i = 0; i < arrayCopy.Length; i++)
					{
						arrayCopy.SetValue(Remap(arrayCopy.GetValue(i), map), i);
					}
					return arrayCopy;
				}
				Type type = value.GetType();
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				{
					IList listCopy = (IList)Activator.CreateInstance(type);
					foreach (object item in (IList)value)
					{
						listCopy.Add(Remap(item, map));
					}
					return listCopy;
				}
				return value;
			}

			// The instance fields of the component's own classes; the engine's bookkeeping in
			// Object, Component, Behaviour, MonoBehaviour and Transform is set up by the copy itself.
			private static FieldInfo[] Fields(Type type)
			{
				if (!fieldCache.TryGetValue(type, out FieldInfo[] fields))
				{
					List<FieldInfo> list = new List<FieldInfo>();
					for (Type t = type; t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
					{
						list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
					}
					fields = list.ToArray();
					fieldCache[type] = fields;
				}
				return fields;
			}
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		/// <summary>Called on an Instantiate copy after its fields were copied.</summary>
		internal virtual void Copied()
		{
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledSelf = true;

		public bool enabled
		{
			get { return enabledSelf; }
			set
			{
				if (enabledSelf != value)
				{
					enabledSelf = value;
					EnabledChanged();
				}
			}
		}

		internal virtual void EnabledChanged()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
