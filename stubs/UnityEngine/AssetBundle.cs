// Stands in for UnityEngine.AssetBundle: a bundle made from bytes (empty bytes make none, as bad data
// does in Unity). The engine's bundle format isn't rebuilt: missing art is shipped as a blank
// placeholder's text (PlayerLoop.LoadPlaceholder: a GameObject with the components it names, e.g. a
// UIAtlas, or an AudioClip / Texture2D), which is then the main asset; other bytes give a TextAsset.
namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly byte[] m_Bytes;
		Object m_MainAsset;

		internal AssetBundle(byte[] bytes) { m_Bytes = bytes; }

		internal static AssetBundle FromBytes(byte[] bytes) { return bytes == null || bytes.Length == 0 ? null : new AssetBundle(bytes); }

		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
		{
			return new AssetBundleCreateRequest { m_Bundle = FromBytes(binary), m_Progress = 1f };
		}

		public Object mainAsset
		{
			get
			{
				if (m_Destroyed) return null;
				return m_MainAsset ?? (m_MainAsset = PlayerLoop.LoadPlaceholder(name, m_Bytes) ?? new TextAsset(m_Bytes) { name = name });
			}
		}
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects && m_MainAsset != null) m_MainAsset.m_Destroyed = true;
			m_Destroyed = true;
		}
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		internal AssetBundle m_Bundle;
		public AssetBundle assetBundle { get { return m_Bundle; } }
	}
}
