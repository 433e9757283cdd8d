// Stand-in for the Unity engine: minimal 2D physics (Rigidbody2D, box and circle colliders, materials, contacts) and Physics.gravity.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
		/// <summary>Degrees per second about z.</summary>
		public float angularVelocity;
		public float mass = 1f;
		public float gravityScale = 1f;

		/// <summary>Its transform's world position.</summary>
		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		/// <summary>The engine's default force mode: velocity += force / mass over one fixed step.</summary>
		public void AddForce(Vector2 force)
		{
			velocity += force / mass * Time.fixedDeltaTime;
		}

		/// <summary>As AddForce, turning about z; the body's inertia is taken as its mass.</summary>
		public void AddTorque(float torque)
		{
			angularVelocity += torque / mass * Mathf.Rad2Deg * Time.fixedDeltaTime;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public PhysicsMaterial2D sharedMaterial;

		internal Vector2 center { get { return transform.position; } }

		internal float bounciness { get { return sharedMaterial == null ? 0f : sharedMaterial.bounciness; } }
	}

	/// <summary>Axis-aligned; the size scales with the transform's lossy scale.</summary>
	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal Vector2 halfSize
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Vector2(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y)) / 2f;
			}
		}
	}

	/// <summary>The radius scales with the larger of the lossy scale's x and y.</summary>
	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float scaledRadius
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
			}
		}
	}

	public sealed class PhysicsMaterial2D : Object
	{
		public float bounciness;
	}

	/// <summary>A contact as seen by one side: the members describe the other collider.</summary>
	public sealed class Collision2D
	{
		public Collider2D collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }

		internal Collision2D(Collider2D collider)
		{
			this.collider = collider;
		}
	}

	public static class Physics2D
	{
		// Below this closing speed a contact does not bounce, as in Unity.
		private const float VelocityThreshold = 1f;

		private static readonly bool[,] ignoredLayers = new bool[32, 32];
		private static HashSet<long> contacts = new HashSet<long>();

		public static Vector2 gravity = new Vector2(0f, -9.81f);

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			ignoredLayers[layer1, layer2] = ignore;
			ignoredLayers[layer2, layer1] = ignore;
		}

		internal static void Reset()
		{
			System.Array.Clear(ignoredLayers);
			contacts.Clear();
		}

		/// <summary>
		/// One fixed step: each active body falls, moves, and meets the other active colliders.
		/// A pair that starts touching gets OnTriggerEnter2D (either is a trigger) or
		/// OnCollisionEnter2D (both solid) on both objects.
		/// </summary>
		internal static void Step()
		{
			float step = Time.fixedDeltaTime;
			HashSet<long> touching = new HashSet<long>();
			Collider2D[] allColliders = EngineLoop.colliders.ToArray();
			foreach (Rigidbody2D body in EngineLoop.bodies.ToArray())
			{
				GameObject bodyObject = body.gameObject;
				if (body.destroyed || !EngineLoop.IsLive(bodyObject))
				{
					continue;
				}
				body.velocity += gravity * (body.gravityScale * step);
				body.position += body.velocity * step;
				if (body.angularVelocity != 0f)
				{
					Vector3 euler = body.transform.eulerAngles;
					body.transform.eulerAngles = new Vector3(euler.x, euler.y, euler.z + body.angularVelocity * step);
				}
				foreach (Component component in bodyObject.components.ToArray())
				{
					if (!(component is Collider2D own) || !own.enabledSelf)
					{
						continue;
					}
					foreach (Collider2D other in allColliders)
					{
						if (!EngineLoop.IsLive(bodyObject) || own.destroyed)
						{
							break;
						}
						if (other.owner == bodyObject || other.destroyed || !other.enabledSelf || !EngineLoop.IsLive(other.owner) || ignoredLayers[bodyObject.layer, other.owner.layer])
						{
							continue;
						}
						if (!Overlap(own, other, out Vector2 normal, out float depth))
						{
							continue;
						}
						long key = PairKey(own, other);
						if (!touching.Add(key))
						{
							continue;
						}
						bool entered = !contacts.Contains(key);
						if (own.isTrigger || other.isTrigger)
						{
							if (entered)
							{
								EngineLoop.SendTriggerEnter(bodyObject, other);
								EngineLoop.SendTriggerEnter(other.owner, own);
							}
						}
						else
						{
							Resolve(body, normal, depth, Mathf.Max(own.bounciness, other.bounciness));
							if (entered)
							{
								EngineLoop.SendCollisionEnter(bodyObject, new Collision2D(other));
								EngineLoop.SendCollisionEnter(other.owner, new Collision2D(own));
							}
						}
					}
				}
			}
			contacts = touching;
		}

		private static long PairKey(Collider2D a, Collider2D b)
		{
			int first = a.GetInstanceID(), second = b.GetInstanceID();
			return first < second ? ((long)first << 32) | (uint)second : ((long)second << 32) | (uint)first;
		}

		// Pushes the body out along the normal; bounciness 0 stops it, otherwise the closing speed
		// is reflected and scaled (no bounce below the velocity threshold).
		private static void Resolve(Rigidbody2D body, Vector2 normal, float depth, float bounciness)
		{
			body.position += normal * depth;
			float closingSpeed = -Vector2.Dot(body.velocity, normal);
			if (closingSpeed <= 0f)
			{
				return;
			}
			if (bounciness == 0f)
			{
				body.velocity = Vector2.zero;
				return;
			}
			Vector2 tangent = body.velocity + normal * closingSpeed;
			body.velocity = tangent + normal * (closingSpeed > VelocityThreshold ? closingSpeed * bounciness : 0f);
		}

		// The normal points from other towards own: the way to push own out.
		private static bool Overlap(Collider2D own, Collider2D other, out Vector2 normal, out float depth)
		{
			if (own is CircleCollider2D circle)
			{
				if (other is CircleCollider2D otherCircle)
				{
					return CircleCircle(circle.center, circle.scaledRadius, otherCircle.center, otherCircle.scaledRadius, out normal, out depth);
				}
				return CircleBox(circle.center, circle.scaledRadius, (BoxCollider2D)other, out normal, out depth);
			}
			BoxCollider2D box = (BoxCollider2D)own;
			if (other is CircleCollider2D circleOther)
			{
				bool hit = CircleBox(circleOther.center, circleOther.scaledRadius, box, out normal, out depth);
				normal = -normal;
				return hit;
			}
			return BoxBox(box.center, box.halfSize, other.center, ((BoxCollider2D)other).halfSize, out normal, out depth);
		}

		private static bool CircleCircle(Vector2 center, float radius, Vector2 otherCenter, float otherRadius, out Vector2 normal, out float depth)
		{
			Vector2 apart = center - otherCenter;
			float distance = apart.magnitude;
			normal = distance > 0f ? apart / distance : Vector2.up;
			depth = radius + otherRadius - distance;
			return depth > 0f;
		}

		private static bool CircleBox(Vector2 center, float radius, BoxCollider2D box, out Vector2 normal, out float depth)
		{
			Vector2 boxCenter = box.center, half = box.halfSize;
			Vector2 closest = new Vector2(Mathf.Clamp(center.x, boxCenter.x - half.x, boxCenter.x + half.x), Mathf.Clamp(center.y, boxCenter.y - half.y, boxCenter.y + half.y));
			Vector2 apart = center - closest;
			float distance = apart.magnitude;
			if (distance > 0f)
			{
				normal = apart / distance;
				depth = radius - distance;
				return depth > 0f;
			}
			// The centre is inside the box: out through the nearest side.
			Vector2 fromBox = center - boxCenter;
			float outX = half.x - Mathf.Abs(fromBox.x), outY = half.y - Mathf.Abs(fromBox.y);
			normal = outX < outY ? new Vector2(Mathf.Sign(fromBox.x), 0f) : new Vector2(0f, Mathf.Sign(fromBox.y));
			depth = Mathf.Min(outX, outY) + radius;
			return true;
		}

		private static bool BoxBox(Vector2 center, Vector2 half, Vector2 otherCenter, Vector2 otherHalf, out Vector2 normal, out float depth)
		{
			Vector2 apart = center - otherCenter;
			float overlapX = half.x + otherHalf.x - Mathf.Abs(apart.x), overlapY = half.y + otherHalf.y - Mathf.Abs(apart.y);
			normal = overlapX < overlapY ? new Vector2(Mathf.Sign(apart.x), 0f) : new Vector2(0f, Mathf.Sign(apart.y));
			depth = Mathf.Min(overlapX, overlapY);
			return overlapX > 0f && overlapY > 0f;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
	}
}
