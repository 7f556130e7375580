// Stand-in for the Unity engine: materials, shaders, textures, text assets, and Resources, which
// serves the prefabs that the host registers and the files under a Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Texture : Object
	{
	}

	public class TextAsset : Object
	{
		/// <summary>
		/// The file's text as stored, a byte order mark included.
		/// </summary>
		public string text { get; internal set; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1f, 1f);
		public Vector2 mainTextureOffset;
		public Color color = new Color(1f, 1f, 1f, 1f);

		public Material(Shader shader)
		{
		}

		public bool HasProperty(string property)
		{
			return property == "_Color" || property == "_MainTex";
		}

		public void SetTextureOffset(string property, Vector2 offset)
		{
			if (property == "_MainTex")
			{
				mainTextureOffset = offset;
			}
		}

		public void SetTextureScale(string property, Vector2 scale)
		{
			if (property == "_MainTex")
			{
				mainTextureScale = scale;
			}
		}
	}

	/// <summary>
	/// Loads by path without extension. A .mat file holds the name of its main texture; .png, .jpg
	/// and .tga files are textures; other files are text assets.
	/// </summary>
	public static class Resources
	{
		/// <summary>
		/// The Resources folder on disk, set by the host.
		/// </summary>
		public static string folder = "Resources";

		private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>
		/// Makes a prefab loadable at path; the host keeps it under an inactive object, out of the
		/// scene, for Instantiate to copy.
		/// </summary>
		public static void Register(string path, GameObject prefab)
		{
			assets[path] = prefab;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type type)
		{
			Object asset;
			if (!assets.TryGetValue(path, out asset))
			{
				string dir = Path.Combine(folder, Path.GetDirectoryName(path));
				string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
				if (files.Length == 0)
				{
					return null;
				}
				asset = FromFile(files[0]);
				assets[path] = asset;
			}
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		public static Object[] LoadAll(string path)
		{
			List<Object> found = new List<Object>();
			string dir = Path.Combine(folder, path);
			if (Directory.Exists(dir))
			{
				foreach (string file in Directory.GetFiles(dir))
				{
					found.Add(Load(path + "/" + Path.GetFileNameWithoutExtension(file)));
				}
			}
			return found.ToArray();
		}

		private static Object FromFile(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file))
			{
			case ".mat":
				string texture = File.ReadAllText(file).Trim();
				return new Material(null) { name = name, mainTexture = texture == string.Empty ? null : new Texture { name = texture } };
			case ".png":
			case ".jpg":
			case ".tga":
				return new Texture { name = name };
			default:
				return new TextAsset { name = name, text = Encoding.UTF8.GetString(File.ReadAllBytes(file)) };
			}
		}
	}
}
