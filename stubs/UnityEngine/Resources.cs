// Stand-in for the Unity engine's UnityEngine.Resources: reads
// EngineHost.ResourcesRoot/Resources/<path>.<ext> (names matched case-insensitively when there is
// no exact match). <path>.prefab.json is a prefab placeholder (PrefabLoader.cs) and loads as an
// asset GameObject; .xml/.txt/.json/.bytes load as TextAsset; .png/.jpg as Texture2D (size from
// the PNG header); .wav/.ogg/.mp3 as a blank AudioClip. A path with no file gives null. Assets are
// cached per file.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] s_Extensions = { ".prefab.json", ".xml", ".txt", ".json", ".bytes", ".png", ".jpg", ".wav", ".ogg", ".mp3" };
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		static string Folder { get { return Path.Combine(EngineHost.ResourcesRoot, "Resources"); } }

		internal static void ClearCache() { s_Cache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		// Files at one path may differ by extension (an atlas's .xml and .png): the first whose
		// asset is of the asked type answers.
		public static Object Load(string path, Type systemTypeInstance)
		{
			foreach (string ext in s_Extensions)
			{
				Object asset = AsType(LoadFile(path + ext), systemTypeInstance);
				if (asset != null) return asset;
			}
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> found = new List<T>();
			string dir = Resolve(Folder, path.Trim('/'));
			if (dir == null || !Directory.Exists(dir)) return found.ToArray();
			List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
			files.Sort(StringComparer.Ordinal);
			foreach (string file in files)
			{
				string rel = Path.GetRelativePath(Folder, file).Replace('\\', '/');
				foreach (string ext in s_Extensions)
				{
					if (!rel.EndsWith(ext, StringComparison.OrdinalIgnoreCase)) continue;
					T asset = AsType(LoadFile(rel), typeof(T)) as T;
					if (asset != null) found.Add(asset);
					break;
				}
			}
			return found.ToArray();
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			List<string> keys = new List<string>();
			foreach (KeyValuePair<string, Object> kv in s_Cache)
				if ((object)kv.Value == assetToUnload) keys.Add(kv.Key);
			foreach (string k in keys) s_Cache.Remove(k);
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.m_DoneFrame = Time.frameCount + 1;
			return op;
		}

		// The asset as the asked type: a prefab answers for its root's components.
		static Object AsType(Object asset, Type type)
		{
			if (asset == null) return null;
			if (type.IsInstanceOfType(asset)) return asset;
			GameObject go = asset as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			return null;
		}

		// The asset in the file at a relative path with extension (null when there is none).
		static Object LoadFile(string relPath)
		{
			Object cached;
			if (s_Cache.TryGetValue(relPath, out cached) && cached) return cached;
			string file = Resolve(Folder, relPath);
			if (file == null || !File.Exists(file)) return null;
			string ext = Array.Find(s_Extensions, e => relPath.EndsWith(e, StringComparison.OrdinalIgnoreCase));
			string name = Path.GetFileName(relPath.Substring(0, relPath.Length - ext.Length));
			Object asset;
			switch (ext)
			{
				case ".prefab.json": asset = PrefabLoader.Load(file); break;
				case ".png":
				case ".jpg": asset = Texture2D.FromImageBytes(File.ReadAllBytes(file), name); break;
				case ".wav":
				case ".ogg":
				case ".mp3": asset = new AudioClip(name); break;
				default: asset = new TextAsset(File.ReadAllBytes(file)); asset.name = name; break;
			}
			s_Cache[relPath] = asset;
			return asset;
		}

		// The file or folder at a relative path, matching names case-insensitively when there is no
		// exact match; null when there is none.
		static string Resolve(string root, string rel)
		{
			string exact = Path.Combine(root, rel);
			if (File.Exists(exact) || Directory.Exists(exact)) return exact;
			string cur = root;
			foreach (string part in rel.Split('/'))
			{
				if (!Directory.Exists(cur)) return null;
				string match = null;
				foreach (string entry in Directory.GetFileSystemEntries(cur))
				{
					if (string.Equals(Path.GetFileName(entry), part, StringComparison.OrdinalIgnoreCase)) { match = entry; break; }
				}
				if (match == null) return null;
				cur = match;
			}
			return cur;
		}
	}
}
