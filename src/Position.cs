using System.IO;

/// <summary>
/// Expert position row: where the position sits on the field (positionH row, positionW
/// column) and the stat bonuses it gives.
/// </summary>
public class Position : IData<eChExpertPosition>
{
	public eChExpertPosition position { get; set; }
	public eChPosition positionH { get; set; }
	public int positionW { get; set; }
	public float HP { get; set; }
	public float DEF { get; set; }
	public float SWIFT { get; set; }
	public float ATK { get; set; }
	public float COUNTER { get; set; }
	public float SPD { get; set; }
	public float STEAL { get; set; }
	public float PASS { get; set; }
	public float MENTAL { get; set; }
	public float ORG { get; set; }

	public eChExpertPosition Key { get { return position; } }

	/// <summary>
	/// Read takes the fields back in this order.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
		bw.Write((int)position);
		bw.Write((int)positionH);
		bw.Write(positionW);
		bw.Write(HP);
		bw.Write(DEF);
		bw.Write(SWIFT);
		bw.Write(ATK);
		bw.Write(COUNTER);
		bw.Write(SPD);
		bw.Write(STEAL);
		bw.Write(PASS);
		bw.Write(MENTAL);
		bw.Write(ORG);
	}

	public static Position Read(BinaryReader br)
	{
		return new Position
		{
			position = (eChExpertPosition)br.ReadInt32(),
			positionH = (eChPosition)br.ReadInt32(),
			positionW = br.ReadInt32(),
			HP = br.ReadSingle(),
			DEF = br.ReadSingle(),
			SWIFT = br.ReadSingle(),
			ATK = br.ReadSingle(),
			COUNTER = br.ReadSingle(),
			SPD = br.ReadSingle(),
			STEAL = br.ReadSingle(),
			PASS = br.ReadSingle(),
			MENTAL = br.ReadSingle(),
			ORG = br.ReadSingle(),
		};
	}
}
