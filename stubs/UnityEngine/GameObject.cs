// Stand-in for the Unity engine: GameObject (activation, components, tags).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		private bool active;

		public string tag = "Untagged";
		public int layer;

		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.owner.activeInHierarchy); } }

		/// <summary>
		/// Active and in the scene; typeof(RectTransform) among the types gives a RectTransform as
		/// its transform, other types are added as components.
		/// </summary>
		public GameObject(string name, params Type[] componentTypes) : this(name, Array.IndexOf(componentTypes, typeof(RectTransform)) >= 0, true)
		{
			EngineLoop.EnterScene(this);
			foreach (Type type in componentTypes)
			{
				if (type != typeof(RectTransform))
				{
					AddComponent(type);
				}
			}
		}

		// Out of the scene until EngineLoop.EnterScene; used by Instantiate.
		internal GameObject(string name, bool rectTransform, bool active)
		{
			this.name = name;
			this.active = active;
			transform = rectTransform ? new RectTransform() : new Transform();
			transform.owner = this;
			components.Add(transform);
		}

		/// <summary>Runs OnEnable (and Awake the first time) or OnDisable down the tree as activeInHierarchy changes.</summary>
		public void SetActive(bool value)
		{
			if (active != value)
			{
				active = value;
				EngineLoop.Refresh(this);
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.owner = this;
			components.Add(component);
			if (inScene)
			{
				EngineLoop.Register(component);
				if (component is MonoBehaviour behaviour)
				{
					EngineLoop.Refresh(behaviour, false);
				}
			}
			return component;
		}

		/// <summary>The first component assignable to T, or null.</summary>
		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		/// <summary>The first scene object with the tag that is active in hierarchy, or null.</summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject gameObject in EngineLoop.sceneObjects)
			{
				if (gameObject.tag == tag && gameObject.activeInHierarchy)
				{
					return gameObject;
				}
			}
			return null;
		}
	}
}
