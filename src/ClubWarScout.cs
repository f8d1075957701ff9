/*
 * Stores one scout list as six parallel arrays, three for the member slots and three for the
 * master slots, with numbered properties mapping slot N to index N-1 of the matching array.
 * GetTypes, GetValues and GetPrices pick one side's arrays by a flag. Write and Read move the
 * whole row through a binary stream as the id, then the member block, then the master block.
 * Lookups find the row by ClubWar_Scout_id through Key.
 */
using System.IO;

/// <summary>
/// Club scout list: six slots for members and six for the master, each a type ("0" ends the
/// list), a value and a price.
/// </summary>
public class ClubWarScout : IData<int>
{
	/// <summary>
	/// Member slot types, where index i is slot i+1. The array starts as six nulls, and every entry
	/// must be set before Write, since BinaryWriter.Write(string) throws ArgumentNullException on
	/// null.
	/// </summary>
	string[] m_NormalTypes = new string[6];
	int[] m_NormalValues = new int[6];
	int[] m_NormalPrices = new int[6];
	/// <summary>
	/// The master side mirrors the member side, with the same six slots, the same index rule and
	/// the same need for non-null type strings before Write.
	/// </summary>
	string[] m_MasterTypes = new string[6];
	int[] m_MasterValues = new int[6];
	int[] m_MasterPrices = new int[6];

	public int ClubWar_Scout_id { get; set; }
	public string ClubWar_Scout_Type1 { get { return m_NormalTypes[0]; } set { m_NormalTypes[0] = value; } }
	public string ClubWar_Scout_Type2 { get { return m_NormalTypes[1]; } set { m_NormalTypes[1] = value; } }
	public string ClubWar_Scout_Type3 { get { return m_NormalTypes[2]; } set { m_NormalTypes[2] = value; } }
	public string ClubWar_Scout_Type4 { get { return m_NormalTypes[3]; } set { m_NormalTypes[3] = value; } }
	public string ClubWar_Scout_Type5 { get { return m_NormalTypes[4]; } set { m_NormalTypes[4] = value; } }
	public string ClubWar_Scout_Type6 { get { return m_NormalTypes[5]; } set { m_NormalTypes[5] = value; } }
	public int ClubWar_Scout_Value1 { get { return m_NormalValues[0]; } set { m_NormalValues[0] = value; } }
	public int ClubWar_Scout_Value2 { get { return m_NormalValues[1]; } set { m_NormalValues[1] = value; } }
	public int ClubWar_Scout_Value3 { get { return m_NormalValues[2]; } set { m_NormalValues[2] = value; } }
	public int ClubWar_Scout_Value4 { get { return m_NormalValues[3]; } set { m_NormalValues[3] = value; } }
	public int ClubWar_Scout_Value5 { get { return m_NormalValues[4]; } set { m_NormalValues[4] = value; } }
	public int ClubWar_Scout_Value6 { get { return m_NormalValues[5]; } set { m_NormalValues[5] = value; } }
	public int ClubWar_Scout_Price1 { get { return m_NormalPrices[0]; } set { m_NormalPrices[0] = value; } }
	public int ClubWar_Scout_Price2 { get { return m_NormalPrices[1]; } set { m_NormalPrices[1] = value; } }
	public int ClubWar_Scout_Price3 { get { return m_NormalPrices[2]; } set { m_NormalPrices[2] = value; } }
	public int ClubWar_Scout_Price4 { get { return m_NormalPrices[3]; } set { m_NormalPrices[3] = value; } }
	public int ClubWar_Scout_Price5 { get { return m_NormalPrices[4]; } set { m_NormalPrices[4] = value; } }
	public int ClubWar_Scout_Price6 { get { return m_NormalPrices[5]; } set { m_NormalPrices[5] = value; } }
	/// <summary>
	/// These master properties share storage with the arrays that GetTypes(true), GetValues(true)
	/// and GetPrices(true) return, so a change made through one path is seen through the other.
	/// </summary>
	public string ClubWar_Scout_Master_Type1 { get { return m_MasterTypes[0]; } set { m_MasterTypes[0] = value; } }
	public string ClubWar_Scout_Master_Type2 { get { return m_MasterTypes[1]; } set { m_MasterTypes[1] = value; } }
	public string ClubWar_Scout_Master_Type3 { get { return m_MasterTypes[2]; } set { m_MasterTypes[2] = value; } }
	public string ClubWar_Scout_Master_Type4 { get { return m_MasterTypes[3]; } set { m_MasterTypes[3] = value; } }
	public string ClubWar_Scout_Master_Type5 { get { return m_MasterTypes[4]; } set { m_MasterTypes[4] = value; } }
	public string ClubWar_Scout_Master_Type6 { get { return m_MasterTypes[5]; } set { m_MasterTypes[5] = value; } }
	public int ClubWar_Scout_Master_Value1 { get { return m_MasterValues[0]; } set { m_MasterValues[0] = value; } }
	public int ClubWar_Scout_Master_Value2 { get { return m_MasterValues[1]; } set { m_MasterValues[1] = value; } }
	public int ClubWar_Scout_Master_Value3 { get { return m_MasterValues[2]; } set { m_MasterValues[2] = value; } }
	public int ClubWar_Scout_Master_Value4 { get { return m_MasterValues[3]; } set { m_MasterValues[3] = value; } }
	public int ClubWar_Scout_Master_Value5 { get { return m_MasterValues[4]; } set { m_MasterValues[4] = value; } }
	public int ClubWar_Scout_Master_Value6 { get { return m_MasterValues[5]; } set { m_MasterValues[5] = value; } }
	public int ClubWar_Scout_Master_Price1 { get { return m_MasterPrices[0]; } set { m_MasterPrices[0] = value; } }
	public int ClubWar_Scout_Master_Price2 { get { return m_MasterPrices[1]; } set { m_MasterPrices[1] = value; } }
	public int ClubWar_Scout_Master_Price3 { get { return m_MasterPrices[2]; } set { m_MasterPrices[2] = value; } }
	public int ClubWar_Scout_Master_Price4 { get { return m_MasterPrices[3]; } set { m_MasterPrices[3] = value; } }
	public int ClubWar_Scout_Master_Price5 { get { return m_MasterPrices[4]; } set { m_MasterPrices[4] = value; } }
	public int ClubWar_Scout_Master_Price6 { get { return m_MasterPrices[5]; } set { m_MasterPrices[5] = value; } }

	public int Key { get { return ClubWar_Scout_id; } }

	/// <summary>
	/// Returns the array itself, not a copy, so writing into the result changes the row. Index i
	/// matches the numbered properties, so GetTypes(true)[0] is ClubWar_Scout_Master_Type1.
	/// </summary>
	public string[] GetTypes(bool master)
	{
		return master ? m_MasterTypes : m_NormalTypes;
	}

	/// <summary>
	/// Uses the same selection as GetTypes. For one flag, index i lines up across GetTypes,
	/// GetValues and GetPrices, so the three results read together describe one slot.
	/// </summary>
	public int[] GetValues(bool master)
	{
		return master ? m_MasterValues : m_NormalValues;
	}

	/// <summary>
	/// Hands out the live price array for the chosen side, so GetPrices(false)[5] is
	/// ClubWar_Scout_Price6.
	/// </summary>
	public int[] GetPrices(bool master)
	{
		return master ? m_MasterPrices : m_NormalPrices;
	}

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		// Layout is one int32 id, six length-prefixed strings and twelve int32 (values, then
		// prices), then the same for the master side. The ints come to 25 times 4 = 100 bytes,
		// plus the variable-length strings.
		bw.Write(ClubWar_Scout_id);
		bw.Write(ClubWar_Scout_Type1);
		bw.Write(ClubWar_Scout_Type2);
		bw.Write(ClubWar_Scout_Type3);
		bw.Write(ClubWar_Scout_Type4);
		bw.Write(ClubWar_Scout_Type5);
		bw.Write(ClubWar_Scout_Type6);
		bw.Write(ClubWar_Scout_Value1);
		bw.Write(ClubWar_Scout_Value2);
		bw.Write(ClubWar_Scout_Value3);
		bw.Write(ClubWar_Scout_Value4);
		bw.Write(ClubWar_Scout_Value5);
		bw.Write(ClubWar_Scout_Value6);
		bw.Write(ClubWar_Scout_Price1);
		bw.Write(ClubWar_Scout_Price2);
		bw.Write(ClubWar_Scout_Price3);
		bw.Write(ClubWar_Scout_Price4);
		bw.Write(ClubWar_Scout_Price5);
		bw.Write(ClubWar_Scout_Price6);
		// The master block starts only after all eighteen member fields, so adding a member field
		// shifts every master field, and Read must change in step.
		bw.Write(ClubWar_Scout_Master_Type1);
		bw.Write(ClubWar_Scout_Master_Type2);
		bw.Write(ClubWar_Scout_Master_Type3);
		bw.Write(ClubWar_Scout_Master_Type4);
		bw.Write(ClubWar_Scout_Master_Type5);
		bw.Write(ClubWar_Scout_Master_Type6);
		bw.Write(ClubWar_Scout_Master_Value1);
		bw.Write(ClubWar_Scout_Master_Value2);
		bw.Write(ClubWar_Scout_Master_Value3);
		bw.Write(ClubWar_Scout_Master_Value4);
		bw.Write(ClubWar_Scout_Master_Value5);
		bw.Write(ClubWar_Scout_Master_Value6);
		bw.Write(ClubWar_Scout_Master_Price1);
		bw.Write(ClubWar_Scout_Master_Price2);
		bw.Write(ClubWar_Scout_Master_Price3);
		bw.Write(ClubWar_Scout_Master_Price4);
		bw.Write(ClubWar_Scout_Master_Price5);
		bw.Write(ClubWar_Scout_Master_Price6);
	}

	public static ClubWarScout Read(BinaryReader br)
	{
		// Initializer assignments run top to bottom, so the reads follow Write's order. Each
		// string is read using the length prefix that BinaryWriter.Write(string) put before it.
		return new ClubWarScout
		{
			ClubWar_Scout_id = br.ReadInt32(),
			ClubWar_Scout_Type1 = br.ReadString(),
			ClubWar_Scout_Type2 = br.ReadString(),
			ClubWar_Scout_Type3 = br.ReadString(),
			ClubWar_Scout_Type4 = br.ReadString(),
			ClubWar_Scout_Type5 = br.ReadString(),
			ClubWar_Scout_Type6 = br.ReadString(),
			ClubWar_Scout_Value1 = br.ReadInt32(),
			ClubWar_Scout_Value2 = br.ReadInt32(),
			ClubWar_Scout_Value3 = br.ReadInt32(),
			ClubWar_Scout_Value4 = br.ReadInt32(),
			ClubWar_Scout_Value5 = br.ReadInt32(),
			ClubWar_Scout_Value6 = br.ReadInt32(),
			ClubWar_Scout_Price1 = br.ReadInt32(),
			ClubWar_Scout_Price2 = br.ReadInt32(),
			ClubWar_Scout_Price3 = br.ReadInt32(),
			ClubWar_Scout_Price4 = br.ReadInt32(),
			ClubWar_Scout_Price5 = br.ReadInt32(),
			ClubWar_Scout_Price6 = br.ReadInt32(),
			ClubWar_Scout_Master_Type1 = br.ReadString(),
			ClubWar_Scout_Master_Type2 = br.ReadString(),
			ClubWar_Scout_Master_Type3 = br.ReadString(),
			ClubWar_Scout_Master_Type4 = br.ReadString(),
			ClubWar_Scout_Master_Type5 = br.ReadString(),
			ClubWar_Scout_Master_Type6 = br.ReadString(),
			ClubWar_Scout_Master_Value1 = br.ReadInt32(),
			ClubWar_Scout_Master_Value2 = br.ReadInt32(),
			ClubWar_Scout_Master_Value3 = br.ReadInt32(),
			ClubWar_Scout_Master_Value4 = br.ReadInt32(),
			ClubWar_Scout_Master_Value5 = br.ReadInt32(),
			ClubWar_Scout_Master_Value6 = br.ReadInt32(),
			ClubWar_Scout_Master_Price1 = br.ReadInt32(),
			ClubWar_Scout_Master_Price2 = br.ReadInt32(),
			ClubWar_Scout_Master_Price3 = br.ReadInt32(),
			ClubWar_Scout_Master_Price4 = br.ReadInt32(),
			ClubWar_Scout_Master_Price5 = br.ReadInt32(),
			ClubWar_Scout_Master_Price6 = br.ReadInt32(),
		};
	}
}
