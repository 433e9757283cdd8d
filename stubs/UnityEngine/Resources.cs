// Stand-in for the Unity engine: Resources, loading assets the start registers by path.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>
		/// Stand-in extra: Load(path) returns the asset from then on. A GameObject becomes a prefab:
		/// it leaves the scene with its tree and gets no messages.
		/// </summary>
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject gameObject)
			{
				EngineLoop.LeaveScene(gameObject);
			}
			assets[path] = asset;
		}

		/// <summary>The registered asset, or null.</summary>
		public static Object Load(string path) { return assets.TryGetValue(path, out Object asset) ? asset : null; }

		/// <summary>Nothing to free here; done the next frame.</summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		internal static void Reset() { assets.Clear(); }
	}
}
