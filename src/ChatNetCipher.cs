/// <summary>
/// The chat link's encoding: the same transform as NetCipher, with its own key and running
/// positions. The chat link has no key exchange, so no key is ever set and its bytes stay plain.
/// </summary>
public static partial class Cipher
{
	public static class ChatNetCipher
	{
		static byte[] m_Key = null;
		static int m_SendPos;
		static int m_RecvPos;

		public static void Init()
		{
			m_Key = null;
			m_SendPos = 0;
			m_RecvPos = 0;
		}

		public static void EncryptSelf(ref byte[] buf)
		{
			NetCipher.Xor(m_Key, buf, 0, buf.Length, ref m_SendPos);
		}

		public static void DecryptSelf(ref byte[] buf, int size, int offset)
		{
			NetCipher.Xor(m_Key, buf, offset, size, ref m_RecvPos);
		}
	}
}
