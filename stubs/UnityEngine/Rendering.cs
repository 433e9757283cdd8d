// Stand-in for the Unity engine: Renderer, SpriteRenderer, LineRenderer, Material and Sprite.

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

	/// <summary>Nothing reads the line back, so it keeps none of it.</summary>
	public sealed class LineRenderer : Renderer
	{
		public void SetColors(Color start, Color end)
		{
		}

		public void SetVertexCount(int count)
		{
		}

		public void SetPosition(int index, Vector3 position)
		{
		}
	}

	public sealed class Material : Object
	{
		public Color color = Color.white;
	}

	public sealed class Sprite : Object
	{
	}
}
