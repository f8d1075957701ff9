/*
 * Pairs a string tag with a string value and writes both as length-prefixed strings. Its key is a
 * hash taken from the tag's Symbol rather than from the text directly.
 */
using System.IO;

public class Property : IData<int>
{
    public Property() { }

    /// <summary>
    /// Setting this replaces the backing Symbol, and the getter reads the text back through that
    /// Symbol, which is also what Write serializes.
    /// </summary>
    public string Property_tag_id
    {
        get
        {
            return Property_tag_id_Symbol.GetStrSafe();
        }
        set
        {
            Property_tag_id_Symbol = new Symbol(value);
        }
    }
    public Symbol Property_tag_id_Symbol { get; private set; }
    public string Property_value { get; set; }
        public int Key { get { return Property_tag_id_Symbol.GetHashCodeSafe(); } }
        public void Write(BinaryWriter bw)
    {
        bw.Write(Property_tag_id);
        bw.Write(Property_value);
    }

    public static Property Read(BinaryReader br)
    {
        return new Property()
        {
            Property_tag_id = br.ReadString(),
            Property_value = br.ReadString(),
        };
    }
}
