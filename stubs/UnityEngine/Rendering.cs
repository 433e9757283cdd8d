// Stand-in for the Unity engine: Renderer, SpriteRenderer, LineRenderer, Material and Sprite.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material ownMaterial;

		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;

		/// <summary>This renderer's own material, created on first read.</summary>
		public Material material
		{
			get
			{
				if (ownMaterial == null)
				{
					ownMaterial = new Material();
				}
				return ownMaterial;
			}
			set { ownMaterial = value; }
		}

		// An Instantiate copy gets its own copy of the material.
		internal override void Copied()
		{
			if (ownMaterial != null)
			{
				ownMaterial = Instantiate(ownMaterial);
			}
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	/// <summary>Keeps its colours, vertex count and positions.</summary>
	public sealed class LineRenderer : Renderer
	{
		private List<Vector3> positions = new List<Vector3>();

		public Color startColor = Color.white, endColor = Color.white;

		public int positionCount { get { return positions.Count; } }

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}

		public void SetVertexCount(int count)
		{
			while (positions.Count < count)
			{
				positions.Add(Vector3.zero);
			}
			positions.RemoveRange(count, positions.Count - count);
		}

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }

		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public sealed class Material : Object
	{
		public Color color = Color.white;
	}

	public sealed class Sprite : Object
	{
	}
}
