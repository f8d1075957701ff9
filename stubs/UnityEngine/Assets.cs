// Stands in for the engine's asset types. Nothing is drawn or played, so these only hold their data:
// TextAsset (bytes and text), Texture/Texture2D, Material, Shader, Font, Sprite, AudioClip.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset() : this(new byte[0]) {}
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return WWW.DecodeText(m_Bytes); } }
		public override string ToString() { return text; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
	}

	public class Shader : Object
	{
		// Every shader counts as included in the build.
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Material() {}
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { CopyPropertiesFromMaterial(source); shader = source.shader; name = source.name; }
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
		public void CopyPropertiesFromMaterial(Material mat) { mainTexture = mat.mainTexture; color = mat.color; }
	}

	public class Font : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}
}
