// Stand-in for Unity's Resources: data files under Resources/ beside the build come back as
// TextAssets, prefabs the host registered come back as they are, and any other path is missing art:
// a blank placeholder (Texture2D unless a Sprite or AudioClip is asked for) named after its path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		internal static Dictionary<string, Object> _registered = new Dictionary<string, Object>();

		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type type)
		{
			if (_registered.TryGetValue(path, out var asset)) return asset;
			foreach (var ext in new[] { ".json", ".txt" }) {
				var file = Path.Combine(folder, path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = path };
			}
			if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(100, 100) { name = path }, new Rect(0, 0, 100, 100), Vector2.zero);
			if (type == typeof(AudioClip)) return new AudioClip { name = path };
			if (type == typeof(Object) || type == typeof(Texture2D)) return new Texture2D(100, 100) { name = path };
			return null;
		}
	}
}
