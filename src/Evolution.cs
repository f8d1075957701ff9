/*
 * Describes one evolution as a result, a cost and four material slots held in two lists of equal
 * length, with numbered properties reading index N-1. Write and Read move the row as eleven 32-bit
 * ints, 44 bytes, keyed by Evol_id.
 */
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Evolution row: the character it gives, its gold and four material cards with their counts
/// (0 = empty slot).
/// </summary>
public class Evolution : IData<int>
{
	/// <summary>
	/// Built from a four-zero array, so the list starts with Count 4 and every slot empty. The
	/// properties index straight into it, so removing entries makes them throw
	/// ArgumentOutOfRangeException, and entries added past the fourth are never written.
	/// </summary>
	public List<int> Evol_Materials = new List<int>(new int[4]);
	/// <summary>
	/// Count N pairs with Evol_MaterialN by index, so Evol_Material_counts[2] is the amount for
	/// Evol_Materials[2].
	/// </summary>
	public List<int> Evol_Material_counts = new List<int>(new int[4]);

	public int Evol_id { get; set; }
	public int Evol_Result { get; set; }
	public int Evol_Cost { get; set; }
	public int Evol_Material1 { get { return Evol_Materials[0]; } set { Evol_Materials[0] = value; } }
	public int Evol_Material2 { get { return Evol_Materials[1]; } set { Evol_Materials[1] = value; } }
	public int Evol_Material3 { get { return Evol_Materials[2]; } set { Evol_Materials[2] = value; } }
	public int Evol_Material4 { get { return Evol_Materials[3]; } set { Evol_Materials[3] = value; } }
	public int Evol_Material_count1 { get { return Evol_Material_counts[0]; } set { Evol_Material_counts[0] = value; } }
	public int Evol_Material_count2 { get { return Evol_Material_counts[1]; } set { Evol_Material_counts[1] = value; } }
	public int Evol_Material_count3 { get { return Evol_Material_counts[2]; } set { Evol_Material_counts[2] = value; } }
	public int Evol_Material_count4 { get { return Evol_Material_counts[3]; } set { Evol_Material_counts[3] = value; } }

	public int Key { get { return Evol_id; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write(Evol_id);
		bw.Write(Evol_Result);
		bw.Write(Evol_Cost);
		bw.Write(Evol_Material1);
		bw.Write(Evol_Material2);
		bw.Write(Evol_Material3);
		bw.Write(Evol_Material4);
		// All four materials are written before any count, so in the stream a material does not
		// sit next to its count.
		bw.Write(Evol_Material_count1);
		bw.Write(Evol_Material_count2);
		bw.Write(Evol_Material_count3);
		bw.Write(Evol_Material_count4);
	}

	public static Evolution Read(BinaryReader br)
	{
		return new Evolution
		{
			Evol_id = br.ReadInt32(),
			Evol_Result = br.ReadInt32(),
			Evol_Cost = br.ReadInt32(),
			Evol_Material1 = br.ReadInt32(),
			Evol_Material2 = br.ReadInt32(),
			Evol_Material3 = br.ReadInt32(),
			Evol_Material4 = br.ReadInt32(),
			Evol_Material_count1 = br.ReadInt32(),
			Evol_Material_count2 = br.ReadInt32(),
			Evol_Material_count3 = br.ReadInt32(),
			Evol_Material_count4 = br.ReadInt32(),
		};
	}
}
