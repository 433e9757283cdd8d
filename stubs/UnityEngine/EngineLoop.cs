// Stand-in for the Unity engine: EngineLoop (the scene, message delivery, the frame step, coroutines) and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Stand-in extra: the engine's player loop. The start calls Frame() once per 1/60 s frame and
	/// Clear() to empty the scene.
	/// </summary>
	public static class EngineLoop
	{
		private const float FrameSeconds = 1f / 60f;

		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		internal static readonly List<Collider2D> colliders = new List<Collider2D>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static int frameCount;
		private static double fixedTimeOwed;

		/// <summary>
		/// One frame: pending Starts, the fixed steps the scaled time holds (FixedUpdate then
		/// physics), Update, then the coroutines that are due.
		/// </summary>
		public static void Frame()
		{
			frameCount++;
			float frameDelta = FrameSeconds * Time.timeScale;
			Time.deltaTime = frameDelta;
			// Time.time is moved to the end of the frame before the fixed steps run, so every
			// FixedUpdate in one frame reads the same Time.time; in Unity, Time.time read inside
			// FixedUpdate gives Time.fixedTime, which advances by fixedDeltaTime with each step.
			Time.exactTime += frameDelta;
			RunStarts();
			fixedTimeOwed += frameDelta;
			while (frameDelta > 0f && fixedTimeOwed + 1E-09 >= Time.fixedDeltaTime)
			{
				fixedTimeOwed -= Time.fixedDeltaTime;
				// Inside FixedUpdate deltaTime is the fixed step, as in Unity.
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour behaviour in behaviours.ToArray())
				{
					if (behaviour.messages.fixedUpdate != null && behaviour.started && behaviour.enabledNotified)
					{
						behaviour.messages.fixedUpdate(behaviour);
					}
				}
				Physics2D.Step();
				Time.deltaTime = frameDelta;
			}
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (behaviour.messages.update != null && behaviour.started && behaviour.enabledNotified)
				{
					behaviour.messages.update(behaviour);
				}
			}
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (!coroutine.finished && IsDue(coroutine))
				{
					Step(coroutine);
				}
			}
		}

		/// <summary>
		/// Destroys every scene object (OnDisable runs) and resets Time, touches, the layer
		/// collision matrix, the Resources registry, Social.Active, the keyboard and the screen size.
		/// PlayerPrefs are kept.
		/// </summary>
		public static void Clear()
		{
			foreach (GameObject gameObject in sceneObjects.ToArray())
			{
				if (!gameObject.destroyed && gameObject.transform.parent == null)
				{
					DestroyGameObject(gameObject);
				}
			}
			coroutines.Clear();
			frameCount = 0;
			fixedTimeOwed = 0;
			Time.exactTime = 0;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Input.touches = new Touch[0];
			Physics2D.Reset();
			Resources.Reset();
			Social.Active = null;
			TouchScreenKeyboard.lastOpened = null;
			Screen.width = Screen.DefaultWidth;
			Screen.height = Screen.DefaultHeight;
		}

		private static void RunStarts()
		{
			bool ran = true;
			while (ran)
			{
				ran = false;
				foreach (MonoBehaviour behaviour in behaviours.ToArray())
				{
					if (!behaviour.started && behaviour.enabledNotified)
					{
						behaviour.started = true;
						ran = true;
						if (behaviour.messages.start != null)
						{
							behaviour.messages.start(behaviour);
						}
					}
				}
			}
		}

		internal static bool IsLive(GameObject gameObject) { return gameObject.inScene && gameObject.activeInHierarchy; }

		internal static void Register(Component component)
		{
			if (component is MonoBehaviour behaviour)
			{
				behaviour.messages = Messages.For(behaviour.GetType());
				behaviours.Add(behaviour);
			}
			else if (component is Rigidbody2D body)
			{
				bodies.Add(body);
			}
			else if (component is Collider2D collider)
			{
				colliders.Add(collider);
			}
		}

		private static void Unregister(Component component)
		{
			if (component is MonoBehaviour behaviour)
			{
				behaviours.Remove(behaviour);
			}
			else if (component is Rigidbody2D body)
			{
				bodies.Remove(body);
			}
			else if (component is Collider2D collider)
			{
				colliders.Remove(collider);
			}
		}

		/// <summary>Puts a tree into the scene and runs Awake/OnEnable where it is active.</summary>
		internal static void EnterScene(GameObject root)
		{
			SetInScene(root, true);
			Refresh(root);
		}

		/// <summary>Takes a tree out of the scene (OnDisable where it was enabled); it becomes an asset.</summary>
		internal static void LeaveScene(GameObject root)
		{
			if (root.inScene)
			{
				SetInScene(root, false);
				Refresh(root);
			}
		}

		private static void SetInScene(GameObject gameObject, bool inScene)
		{
			gameObject.inScene = inScene;
			if (inScene)
			{
				sceneObjects.Add(gameObject);
			}
			else
			{
				sceneObjects.Remove(gameObject);
			}
			foreach (Component component in gameObject.components)
			{
				if (inScene)
				{
					Register(component);
				}
				else
				{
					Unregister(component);
				}
			}
			foreach (Transform child in gameObject.transform.children)
			{
				SetInScene(child.gameObject, inScene);
			}
		}

		internal static void DestroyGameObject(GameObject gameObject)
		{
			LeaveScene(gameObject);
			gameObject.transform.SetParentRaw(null);
			// Here everything happens at once and no OnDestroy is sent; in Unity, destroying a
			// GameObject completes after the current Update loop and calls OnDestroy on the
			// behaviours of an object that had been active.
			MarkDestroyed(gameObject);
		}

		private static void MarkDestroyed(GameObject gameObject)
		{
			gameObject.destroyed = true;
			foreach (Component component in gameObject.components)
			{
				component.destroyed = true;
			}
			foreach (Transform child in gameObject.transform.children)
			{
				MarkDestroyed(child.gameObject);
			}
		}

		internal static void DestroyComponent(Component component)
		{
			if (component is MonoBehaviour behaviour)
			{
				Refresh(behaviour, true);
			}
			component.owner.components.Remove(component);
			if (component.owner.inScene)
			{
				Unregister(component);
			}
			component.destroyed = true;
		}

		/// <summary>Brings the behaviours of a tree in line with activeInHierarchy, parent before children.</summary>
		internal static void Refresh(GameObject gameObject)
		{
			foreach (Component component in gameObject.components.ToArray())
			{
				if (component is MonoBehaviour behaviour && !behaviour.destroyed)
				{
					Refresh(behaviour, false);
				}
			}
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				Refresh(child.gameObject);
			}
		}

		/// <summary>
		/// Awake on the first time its object is live, then OnEnable or OnDisable as it becomes live
		/// and enabled or stops being so; an object that is no longer live loses its coroutines.
		/// </summary>
		internal static void Refresh(MonoBehaviour behaviour, bool destroying)
		{
			bool live = !destroying && IsLive(behaviour.owner);
			if (live && !behaviour.awoken)
			{
				behaviour.awoken = true;
				if (behaviour.messages.awake != null)
				{
					behaviour.messages.awake(behaviour);
				}
				live = !behaviour.destroyed && IsLive(behaviour.owner);
			}
			bool enable = live && behaviour.enabledSelf;
			if (enable && !behaviour.enabledNotified)
			{
				behaviour.enabledNotified = true;
				if (behaviour.messages.onEnable != null)
				{
					behaviour.messages.onEnable(behaviour);
				}
			}
			else if (!enable && behaviour.enabledNotified)
			{
				behaviour.enabledNotified = false;
				if (behaviour.messages.onDisable != null)
				{
					behaviour.messages.onDisable(behaviour);
				}
			}
			if (!live)
			{
				StopCoroutines(behaviour);
			}
		}

		internal static void SendTriggerEnter(GameObject gameObject, Collider2D other)
		{
			foreach (Component component in gameObject.components.ToArray())
			{
				if (component is MonoBehaviour behaviour && !behaviour.destroyed && behaviour.messages.onTriggerEnter2D != null && IsLive(gameObject))
				{
					behaviour.messages.onTriggerEnter2D(behaviour, other);
				}
			}
		}

		internal static void SendCollisionEnter(GameObject gameObject, Collision2D collision)
		{
			foreach (Component component in gameObject.components.ToArray())
			{
				if (component is MonoBehaviour behaviour && !behaviour.destroyed && behaviour.messages.onCollisionEnter2D != null && IsLive(gameObject))
				{
					behaviour.messages.onCollisionEnter2D(behaviour, collision);
				}
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!IsLive(owner.owner))
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(owner, routine);
			coroutines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		internal static void StopCoroutine(Coroutine coroutine)
		{
			if (coroutine != null)
			{
				coroutine.finished = true;
				coroutines.Remove(coroutine);
			}
		}

		private static void StopCoroutines(MonoBehaviour owner)
		{
			for (int i = coroutines.Count - 1; i >= 0; i--)
			{
				if (coroutines[i].owner == owner)
				{
					coroutines[i].finished = true;
					coroutines.RemoveAt(i);
				}
			}
		}

		private static void Step(Coroutine coroutine)
		{
			if (!coroutine.routine.MoveNext())
			{
				StopCoroutine(coroutine);
				return;
			}
			if (coroutine.finished)
			{
				return;
			}
			coroutine.waitingFor = coroutine.routine.Current;
			coroutine.yieldFrame = frameCount;
			if (coroutine.waitingFor is WaitForSeconds wait)
			{
				coroutine.resumeTime = Time.exactTime + wait.seconds;
			}
		}

		// null, an AsyncOperation and anything else: the next frame; WaitForSeconds: once the
		// scaled time reaches it; a Coroutine: once it has finished.
		private static bool IsDue(Coroutine coroutine)
		{
			if (frameCount <= coroutine.yieldFrame)
			{
				return false;
			}
			if (coroutine.waitingFor is WaitForSeconds)
			{
				return Time.exactTime + 1E-06 >= coroutine.resumeTime;
			}
			if (coroutine.waitingFor is Coroutine other)
			{
				return other.finished;
			}
			return true;
		}

		/// <summary>A behaviour type's message methods, found by name once per type.</summary>
		internal sealed class Messages
		{
			private static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();

			/// <summary>
			/// Only these eight messages are ever delivered; Unity also sends others, such as
			/// LateUpdate, OnDestroy, OnTriggerStay2D, OnTriggerExit2D and OnCollisionExit2D, which
			/// this stub never calls.
			/// </summary>
			public Action<MonoBehaviour> awake, onEnable, onDisable, start, update, fixedUpdate;
			public Action<MonoBehaviour, Collider2D> onTriggerEnter2D;
			public Action<MonoBehaviour, Collision2D> onCollisionEnter2D;

			public static Messages For(Type type)
			{
				if (!cache.TryGetValue(type, out Messages messages))
				{
					messages = new Messages
					{
						awake = Bind(Find(type, "Awake", null)),
						onEnable = Bind(Find(type, "OnEnable", null)),
						onDisable = Bind(Find(type, "OnDisable", null)),
						start = Bind(Find(type, "Start", null)),
						update = Bind(Find(type, "Update", null)),
						fixedUpdate = Bind(Find(type, "FixedUpdate", null)),
						onTriggerEnter2D = Bind<Collider2D>(Find(type, "OnTriggerEnter2D", typeof(Collider2D))),
						onCollisionEnter2D = Bind<Collision2D>(Find(type, "OnCollisionEnter2D", typeof(Collision2D)))
					};
					cache[type] = messages;
				}
				return messages;
			}

			private static MethodInfo Find(Type type, string name, Type parameter)
			{
				Type[] parameters = parameter == null ? Type.EmptyTypes : new[] { parameter };
				for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				{
					MethodInfo method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
					if (method != null)
					{
						return method;
					}
				}
				return null;
			}

			private static Action<MonoBehaviour> Bind(MethodInfo method)
			{
				if (method == null)
				{
					return null;
				}
				MethodInfo bind = typeof(Messages).GetMethod(nameof(BindTo), BindingFlags.NonPublic | BindingFlags.Static);
				return (Action<MonoBehaviour>)bind.MakeGenericMethod(method.DeclaringType).Invoke(null, new object[] { method });
			}

			private static Action<MonoBehaviour, TArgument> Bind<TArgument>(MethodInfo method)
			{
				if (method == null)
				{
					return null;
				}
				MethodInfo bind = typeof(Messages).GetMethod(nameof(BindTo1), BindingFlags.NonPublic | BindingFlags.Static);
				return (Action<MonoBehaviour, TArgument>)bind.MakeGenericMethod(method.DeclaringType, typeof(TArgument)).Invoke(null, new object[] { method });
			}

			// A message returning IEnumerator runs as a coroutine, as in Unity.
			private static Action<MonoBehaviour> BindTo<T>(MethodInfo method) where T : MonoBehaviour
			{
				if (method.ReturnType == typeof(IEnumerator))
				{
					Func<T, IEnumerator> routine = method.CreateDelegate<Func<T, IEnumerator>>();
					return behaviour => behaviour.StartCoroutine(routine((T)behaviour));
				}
				Action<T> action = method.CreateDelegate<Action<T>>();
				return behaviour => action((T)behaviour);
			}

			private static Action<MonoBehaviour, TArgument> BindTo1<T, TArgument>(MethodInfo method) where T : MonoBehaviour
			{
				if (method.ReturnType == typeof(IEnumerator))
				{
					Func<T, TArgument, IEnumerator> routine = method.CreateDelegate<Func<T, TArgument, IEnumerator>>();
					return (behaviour, argument) => behaviour.StartCoroutine(routine((T)behaviour, argument));
				}
				Action<T, TArgument> action = method.CreateDelegate<Action<T, TArgument>>();
				return (behaviour, argument) => action((T)behaviour, argument);
			}
		}
	}

	public static class Time
	{
		internal static double exactTime;

		/// <summary>Scaled seconds since the start (or the last EngineLoop.Clear).</summary>
		public static float time { get { return (float)exactTime; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}
}
