// Stand-in for the Unity engine: textures with real pixels (PNG/JPG via Stb), sprites, materials, renderers, text assets, asset bundles and a webcam read from a PNG.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture : Object
	{
		protected int _width;
		protected int _height;

		public int width { get { return _width; } }
		public int height { get { return _height; } }
	}

	// Pixels are kept as Color32, row by row from the bottom row up, as Unity keeps them.
	public sealed class Texture2D : Texture
	{
		Color32[] _pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			_width = width;
			_height = height;
			_pixels = new Color32[width * height];
		}

		public void SetPixels(Color[] colors) { SetPixels32(Array.ConvertAll(colors, c => (Color32)c)); }

		public void SetPixels32(Color32[] colors)
		{
			if (colors.Length != _pixels.Length) throw new UnityException("Array size must be at least width*height");
			Array.Copy(colors, _pixels, colors.Length);
		}

		// Nothing is uploaded anywhere: the pixels already are the texture.
		public void Apply() { }

		// Reads a PNG or JPG; the texture takes the image's size. False (texture unchanged) if it is no image.
		public bool LoadImage(byte[] data) { return Decode(data, ref _width, ref _height, ref _pixels); }

		public byte[] EncodeToPNG()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new ImageWriter().WritePng(ToTopDown(), _width, _height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
				return stream.ToArray();
			}
		}

		public byte[] EncodeToJPG()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new ImageWriter().WriteJpg(ToTopDown(), _width, _height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, 75);
				return stream.ToArray();
			}
		}

		byte[] ToTopDown()
		{
			byte[] data = new byte[_width * _height * 4];
			for (int y = 0; y < _height; y++)
			{
				for (int x = 0; x < _width; x++)
				{
					Color32 c = _pixels[(_height - 1 - y) * _width + x];
					int i = (y * _width + x) * 4;
					data[i] = c.r; data[i + 1] = c.g; data[i + 2] = c.b; data[i + 3] = c.a;
				}
			}
			return data;
		}

		// A PNG or JPG as bottom-up pixels and its size; false (nothing changed) if it is no image.
		internal static bool Decode(byte[] data, ref int width, ref int height, ref Color32[] pixels)
		{
			ImageResult image;
			try
			{
				image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			}
			catch (Exception)
			{
				return false;
			}
			if (image == null) return false;
			width = image.Width;
			height = image.Height;
			pixels = new Color32[width * height];
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					int i = (y * width + x) * 4;
					pixels[(height - 1 - y) * width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
				}
			}
			return true;
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite sprite = new Sprite();
			sprite.texture = texture;
			return sprite;
		}
	}

	public class Material : Object
	{
		Color _color = Color.white;

		public Color color { get { return _color; } set { _color = value; } }
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component
	{
		Material _material;

		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }

		// Each renderer has its own material, made on first use.
		public Material material
		{
			get
			{
				if (_material == null) _material = new Material() { name = name + " (Instance)" };
				return _material;
			}
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		Color _color = Color.white;

		public Sprite sprite { get; set; }
		public Color color { get { return _color; } set { _color = value; } }
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; set; } = new byte[0];
	}

	// A bundle holds whatever is asked of it: a blank placeholder of the asked type named after the request. Asked for no type
	// (Resources.Load), a path under "sound/" gives an AudioClip and anything else a Sprite.
	public sealed class AssetBundle : Object
	{
		internal AssetBundle(string bundleName) { name = bundleName; }

		public Object Load(string name, Type type) { return Placeholder(name, type); }
		public void Unload(bool unloadAllLoadedObjects) { }

		internal static Object Placeholder(string path, Type type)
		{
			string assetName = Path.GetFileNameWithoutExtension(path);
			Object asset;
			if (type == typeof(Object) && path.StartsWith("sound/")) type = typeof(AudioClip);
			if (type == typeof(Sprite) || type == typeof(Object))
			{
				Texture2D texture = new Texture2D(64, 64) { name = assetName };
				asset = Sprite.Create(texture, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
			}
			else if (type == typeof(Texture2D) || type == typeof(Texture)) asset = new Texture2D(64, 64);
			else if (type == typeof(GameObject)) return EngineHost.Prefab(assetName);
			else asset = (Object)Activator.CreateInstance(type);
			asset.name = assetName;
			return asset;
		}
	}

	public struct WebCamDevice
	{
		public string name { get; internal set; }
	}

	// The device is present when GAME_WEBCAM_PNG names a file; its frame is that file,
	// read again on Play and on every pixel read (so the picture may change between shots).
	public sealed class WebCamTexture : Texture
	{
		Color32[] _frame = new Color32[16 * 16];

		public bool isPlaying { get; private set; }

		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
		{
			name = deviceName;
			_width = 16;
			_height = 16;
		}

		static string FramePath { get { return System.Environment.GetEnvironmentVariable("GAME_WEBCAM_PNG"); } }

		public static WebCamDevice[] devices
		{
			get
			{
				string path = FramePath;
				if (string.IsNullOrEmpty(path) || !File.Exists(path)) return new WebCamDevice[0];
				return new WebCamDevice[] { new WebCamDevice() { name = "Camera 0" } };
			}
		}

		void ReadFrame()
		{
			string path = FramePath;
			if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
			Texture2D.Decode(File.ReadAllBytes(path), ref _width, ref _height, ref _frame);
		}

		public void Play() { isPlaying = true; ReadFrame(); }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }

		public Color32[] GetPixels32()
		{
			if (isPlaying) ReadFrame();
			return (Color32[])_frame.Clone();
		}

		public Color[] GetPixels() { return Array.ConvertAll(GetPixels32(), c => (Color)c); }
	}
}
