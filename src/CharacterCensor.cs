/*
 * Holds three Int32 image fields keyed by Ch_Image_ID. Each record is a fixed 12 bytes of
 * little-endian Int32 values, and Read consumes them in the same order Write emits them.
 */
using System.IO;

public class CharacterCensor : IData<int>
{
    public CharacterCensor() { }

    public int Ch_Image_ID { get; set; }
    public int Ch_Image_CN { get; set; }
    public int Ch_Image_JP { get; set; }

    public int Key { get { return Ch_Image_ID; } }
    public void Write(BinaryWriter bw)
    {
        bw.Write(Ch_Image_ID);
        bw.Write(Ch_Image_CN);
        bw.Write(Ch_Image_JP);
    }

    public static CharacterCensor Read(BinaryReader br)
    {
        return new CharacterCensor()
        {
            Ch_Image_ID = br.ReadInt32(),
            Ch_Image_CN = br.ReadInt32(),
            Ch_Image_JP = br.ReadInt32(),
        };
    }
}
