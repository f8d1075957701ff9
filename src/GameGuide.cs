/*
 * Stores a positioned, typed guide entry as 17 fixed bytes followed by two length-prefixed
 * strings, and collects entries in a list keyed by GG_Category. Write and Read walk the fields in
 * one shared order, so a change to a field's type or position in one must be matched in the other.
 */
using System.Collections.Generic;
using System.IO;

public class GameGuide : IData<int>
{
    public GameGuide() { }

    public int GG_Category { get; set; }
    public eGG_Type GG_Type { get; set; }
    public short GG_PositionX { get; set; }
    public short GG_PositionY { get; set; }
    public int GG_Scale { get; set; }
    public byte GG_Depth { get; set; }
    public string GG_AddFunc { get; set; }
        public string GG_Value { get; set; }
    public int Key { get { return GG_Category; } }
    public void Write(BinaryWriter bw)
    {
        bw.Write(GG_Category);
        // The enum travels as a 4-byte int, and Read casts any int back without checking that it
        // is a defined eGG_Type member.
        bw.Write((int)GG_Type);
        bw.Write(GG_PositionX);
        bw.Write(GG_PositionY);
        bw.Write(GG_Scale);
        bw.Write(GG_Depth);
        bw.Write(GG_AddFunc);
        bw.Write(GG_Value);
    }

    public static GameGuide Read(BinaryReader br)
    {
        return new GameGuide()
        {
            GG_Category = br.ReadInt32(),
            GG_Type = (eGG_Type)br.ReadInt32(),
            GG_PositionX = br.ReadInt16(),
            GG_PositionY = br.ReadInt16(),
            GG_Scale = br.ReadInt32(),
            GG_Depth = br.ReadByte(),
            GG_AddFunc = br.ReadString(),
            GG_Value = br.ReadString()
        };
    }
}

public class GameGuides : IDataList<GameGuide, int>
{
    public GameGuides() { }

    public List<GameGuide> DataList { get; set; }
}
