// Stand-in for Unity's Renderer, MeshRenderer, Material, Shader, Texture and Texture2D: plain values, nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;

		// a blank material with a blank texture unless the scene sets one
		public Material sharedMaterial = new Material();
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		public Texture mainTexture = new Texture2D(720, 1280);

		internal Material()
		{
		}

		public Material(Shader shader)
		{
		}
	}

	public sealed class Shader : Object
	{
		Shader(string name) { this.name = name; }

		public static Shader Find(string name) { return new Shader(name); }
	}

	public class Texture : Object
	{
		internal int w;
		internal int h;

		public int width { get { return w; } }
		public int height { get { return h; } }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			w = width;
			h = height;
		}
	}
}
