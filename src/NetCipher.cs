/// <summary>
/// The game link's encoding. Until Init(key) (SC_ENCRYPTION) it leaves the bytes as they are; after
/// it each byte is XORed with the key byte at the running position of its direction, which goes on
/// across sends and reads, so a message may be split over reads at any point. The length never
/// changes.
/// </summary>
public static partial class Cipher
{
	public static class NetCipher
	{
		static byte[] m_Key;
		static int m_SendPos;
		static int m_RecvPos;

		public static bool InitKey
		{
			get { return m_Key != null; }
		}

		// At connect: no key yet, both positions back at the start.
		public static void Init()
		{
			Init(null);
		}

		public static void Init(byte[] key)
		{
			m_Key = key;
			m_SendPos = 0;
			m_RecvPos = 0;
		}

		public static void EncryptSelf(ref byte[] buf)
		{
			Xor(m_Key, buf, 0, buf.Length, ref m_SendPos);
		}

		public static void DecryptSelf(ref byte[] buf, int size, int offset)
		{
			Xor(m_Key, buf, offset, size, ref m_RecvPos);
		}

		internal static void Xor(byte[] key, byte[] buf, int offset, int size, ref int pos)
		{
			if (key == null || key.Length == 0)
				return;

			for (int i = offset; i < offset + size; i++)
			{
				buf[i] ^= key[pos];
				pos = (pos + 1) % key.Length;
			}
		}
	}
}
