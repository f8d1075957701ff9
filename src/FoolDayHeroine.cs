/*
 * Serializes one entry as an Int32 image ID, an Int32 size and a length-prefixed string, 8 fixed
 * bytes before the text, and gathers entries in a list keyed by ImageID. Read must mirror Write's
 * order, or later fields misalign.
 */
using System.Collections.Generic;
using System.IO;

public class FoolDayHeroine : IData<int>
{
    public FoolDayHeroine() { }

    public int ImageID { get; set; }
    public int Size { get; set; }
    public string Speech { get; set; }

    public int Key { get { return ImageID; } }
    public void Write(BinaryWriter bw)
    {
        bw.Write(ImageID);
        bw.Write(Size);
        bw.Write(Speech);
    }

    public static FoolDayHeroine Read(BinaryReader br)
    {
        return new FoolDayHeroine()
        {
            ImageID = br.ReadInt32(),
            Size = br.ReadInt32(),
            Speech = br.ReadString()
        };
    }
}

public class FoolDayHeroines : IDataList<FoolDayHeroine, int>
{
    public FoolDayHeroines() { }

    /// <summary>
    /// Stays null until assigned.
    /// </summary>
    public List<FoolDayHeroine> DataList { get; set; }
}
