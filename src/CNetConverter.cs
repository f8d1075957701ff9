/*
 * Converts between network message objects and byte buffers. Fixed-layout structs pass through
 * unmanaged memory via Marshal in both directions. WriteFields and WriteField stream single values
 * through a BinaryWriter by their runtime type, and packet classes use them to build their
 * outgoing bytes. The remaining helpers copy, convert or log byte arrays and report marshalled
 * sizes.
 */
using System.Text;
using System.Runtime.InteropServices;
using System;
using System.IO;

public static class CNetConverter
{
	public static byte[] ObjectToByteArray(Object ShmStruct, int? size = null)
	{
		// With size omitted the whole marshalled struct is returned; a smaller size keeps only the
		// first size bytes, while the unmanaged buffer is always at least the struct's size so
		// StructureToPtr has room.
		int nSize = (size == null ? Marshal.SizeOf(ShmStruct) : (int)size);
		IntPtr pntObject = Marshal.AllocHGlobal(Math.Max(nSize, Marshal.SizeOf(ShmStruct)));
		Marshal.StructureToPtr(ShmStruct, pntObject, false);
		byte[] Rawdatas = new byte[nSize];
		Marshal.Copy(pntObject, Rawdatas, 0, nSize);
		Marshal.FreeHGlobal(pntObject);
		
		return Rawdatas;
	}
	
	public static byte[] SByteToByte(sbyte[] SByteArray)
	{
		byte[] ByteArray = new byte[SByteArray.Length];
		
		for(int i = 0; i < SByteArray.Length; i++)
		{
			// The cast keeps the bit pattern, so -1 becomes 255.
			ByteArray[i] = (byte)SByteArray[i];
		}
		return ByteArray;
	}

	public static T ByteArrayToObject<T>(this byte[] RawData, int nStartIndex = 0, int? size = null)
	{
		// Reads nSize bytes from RawData starting at nStartIndex, so RawData must hold at least
		// nStartIndex + nSize bytes or Marshal.Copy throws.
		int nSize = (size == null ? Marshal.SizeOf(typeof(T)) : (int)size);
		IntPtr pnt = Marshal.AllocHGlobal(nSize);
		Marshal.Copy(RawData, nStartIndex, pnt, nSize);
		
		Object obj = Marshal.PtrToStructure(pnt, typeof(T));
		Marshal.FreeHGlobal(pnt);
		return (T)obj;
	}

	public static Object ByteArrayToObject(byte[] RawData, Type type, int nStartIndex = 0, int? size = null)
	{
		int nSize = (size == null ? Marshal.SizeOf(type) : (int)size);
		IntPtr pnt = Marshal.AllocHGlobal(nSize);
		Marshal.Copy(RawData, nStartIndex, pnt, nSize);
		
		Object obj = Marshal.PtrToStructure(pnt, type);
		Marshal.FreeHGlobal(pnt);
		return obj;
	}

	public static void WriteFields(BinaryWriter bw, params object[] fields)
	{
		foreach (object field in fields)
		{
			WriteField(bw, field);
		}
	}

	public static void WriteField(BinaryWriter bw, object field)
	{
		// Dispatches on the exact runtime type, and a null field throws here. BinaryWriter writes
		// little-endian values and a bool goes out as one byte. Arrays are written element by
		// element with no length prefix. A type not listed is only logged and nothing is written
		// for it.
		System.Type type = field.GetType();

		if (type.Equals(typeof(int)))
			bw.Write((int)field);
		else if (type.Equals(typeof(uint)))
			bw.Write((uint)field);
		else if (type.Equals(typeof(Int64)))
			bw.Write((Int64)field);
		else if (type.Equals(typeof(UInt64)))
			bw.Write((UInt64)field);
		else if (type.Equals(typeof(UInt16)))
			bw.Write((UInt16)field);
		else if (type.Equals(typeof(bool)))
			bw.Write((byte)((bool)field ? 1 : 0));
		else if (type.Equals(typeof(sbyte)))
			bw.Write((sbyte)field);
		else if (type.Equals(typeof(byte)))
			bw.Write((byte)field);
		else if (type.Equals(typeof(byte[]))) {
			bw.Write((byte[])field);
		}
		else if (type.Equals(typeof(int[]))) {
			int[] arr = (int[])field;
			for (int i = 0; i < arr.Length; i++) {
				bw.Write(arr[i]);
			}
		}
		else if (type.Equals(typeof(Int64[]))) {
			Int64[] arr = (Int64[])field;
			for (int i = 0; i < arr.Length; i++) {
				bw.Write(arr[i]);
			}
		}
		else if (type.Equals(typeof(UInt64[]))) {
			UInt64[] arr = (UInt64[])field;
			for (int i = 0; i < arr.Length; i++) {
				bw.Write(arr[i]);
			}
		}
		else if (type.Equals(typeof(UInt16[]))) {
			UInt16[] arr = (UInt16[])field;
			for (int i = 0; i < arr.Length; i++) {
				bw.Write(arr[i]);
			}
		}
		else if (type.Equals(typeof(Card_Preview_Info[]))) {
			Card_Preview_Info[] arr = (Card_Preview_Info[])field;
			for (int i = 0; i < arr.Length; i++) {
				arr[i].WriteArray(bw);
			}
		}
		else if (type.Equals(typeof(Team)))
		{
			((Team)field).WriteArray(bw);
		}
		else if (type.Equals(typeof(MsgBase)))
		{
			((MsgBase)field).WriteArray (bw);
		}
		else
		{
			UnityEngine.Debug.Log("WriteERROR!!! " + type.ToString());
		}
	}

	public static void LogBytes(byte[] sb, int st, int size)
	{
		string str = string.Empty;

		// size is an end index, not a count: st = 2, size = 5 logs bytes 2, 3 and 4, and the log
		// prefix still reads 5.
		for (int i = st; i < size; i++) {
			str += sb[i].ToString("x2");
		}
		
		UnityEngine.Debug.Log(size + "/" + str);
	}

	public static void ByteCopy(string src, byte[] DestByte)
	{
		byte[] SourceByte = Util.GetBytes(src);
		Buffer.BlockCopy(SourceByte, 0, DestByte, 0, SourceByte.Length);
	}
    
	public static void ByteCopy(byte[] SourceByte, byte[] DestByte, int size)
	{
		Buffer.BlockCopy(SourceByte, 0, DestByte, 0, size);
	}

	public static void ArrayMemCopy<T>(T[] SrcArray, T[] DstArray)
	{
		// Copies DstArray.Length elements, so SrcArray must be at least that long.
		for(int i = 0; i < DstArray.Length; ++i)
		{
			DstArray[i] = SrcArray[i];
		}
	}
	
	
	
	public static int GetSize<T>()
	{
		return Marshal.SizeOf(typeof(T));
	}
	
	public static int GetSize(Type type)
	{
		return Marshal.SizeOf(type);
	}
}
