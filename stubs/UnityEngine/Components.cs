// Stand-in for the Unity components and assets that the scripts use: blank, holding what the scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector2 screenPosition)
		{
			// Hits by 16-pixel screen cell, unlike Unity, which tests the element's screen
			// rectangle.
			return PlayerLoop.At(screenPosition) == gameObject;
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture2D texture;
	}

	public class GUIText : GUIElement
	{
		public string text;
		public int fontSize;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public enum LightShadows { None, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The ray only keeps the screen point, unlike Unity's ray from the camera through it.
		/// </summary>
		public Ray ScreenPointToRay(Vector2 position)
		{
			return new Ray { point = position };
		}
	}

	public class Canvas : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
			Console.WriteLine("Play " + gameObject.name);
		}
	}

	public class Renderer : Component
	{
		public Material[] materials = { new Material() };

		public Material material { get { return materials[0]; } }
	}

	public class Material : Object
	{
		public Shader shader = Shader.Find("Standard");
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			if(!shaders.ContainsKey(name))
				shaders[name] = new Shader { name = name };
			return shaders[name];
		}
	}

	public class Texture2D : Object
	{
		internal byte[] bytes;

		public Texture2D(int width, int height)
		{
		}
	}

	public class Sprite : Object
	{
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle();
	}

	public class GUIStyle
	{
		public int fontSize;
	}
}
