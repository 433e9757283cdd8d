// Stand-in for the Unity engine: Transform and RectTransform (hierarchy, position, rotation about z, scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		private Vector3 localEuler;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } }

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		/// <summary>World position, through the parents' position, z rotation and scale.</summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		/// <summary>Reads back each angle normalised to [0, 360).</summary>
		public Vector3 localEulerAngles
		{
			get { return Normalised(localEuler); }
			set { localEuler = value; }
		}

		public Vector3 eulerAngles
		{
			get { return Normalised(WorldEuler()); }
			set { localEuler = parentTransform == null ? value : value - parentTransform.WorldEuler(); }
		}

		/// <summary>
		/// Write-only here, unlike Unity, where rotation can also be read.
		/// </summary>
		public Quaternion rotation { set { eulerAngles = value.eulerAngles; } }

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		/// <summary>Keeps the local position, rotation and scale: the start passes worldPositionStays false.</summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			SetParentRaw(newParent);
			EngineLoop.Refresh(owner);
		}

		internal void SetParentRaw(Transform newParent)
		{
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			// Only the z angle turns the point here, while Unity applies the full rotation, so x
			// and y angles kept by the euler setters never move positions in this stub.
			Vector3 local = localPosition + RotateZ(Vector3.Scale(localScale, point), localEuler.z);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			Vector3 unrotated = RotateZ(local - localPosition, -localEuler.z);
			return new Vector3(unrotated.x / localScale.x, unrotated.y / localScale.y, unrotated.z / localScale.z);
		}

		internal void CopyLocal(Transform source)
		{
			localPosition = source.localPosition;
			localEuler = source.localEuler;
			localScale = source.localScale;
		}

		private Vector3 WorldEuler() { return parentTransform == null ? localEuler : parentTransform.WorldEuler() + localEuler; }

		private static Vector3 RotateZ(Vector3 v, float degrees)
		{
			if (degrees == 0f)
			{
				return v;
			}
			float radians = degrees * Mathf.Deg2Rad, cos = Mathf.Cos(radians), sin = Mathf.Sin(radians);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}

		private static Vector3 Normalised(Vector3 angles) { return new Vector3(Normalised(angles.x), Normalised(angles.y), Normalised(angles.z)); }

		private static float Normalised(float angle)
		{
			angle %= 360f;
			return angle < 0f ? angle + 360f : angle;
		}
	}

	public sealed class RectTransform : Transform
	{
	}
}
