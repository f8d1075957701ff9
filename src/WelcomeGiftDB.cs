/*
 * Describes a reward bundle tied to a date window: a numeric id, start and end day strings, and
 * six reward slots of value, id and number, keyed by new_user_id. The layout is one Int32, two
 * length-prefixed strings, then eighteen Int32 values taking 72 bytes. Read mirrors Write field by
 * field, so the two must change together.
 */
using System.Collections.Generic;
using System.IO;

public class WelcomeGiftDB : IData<int>
{
    public WelcomeGiftDB() { }

    public int new_user_id { get; set; }
    /// <summary>
    /// The day values are kept as raw strings, and nothing here parses or validates them.
    /// BinaryWriter.Write throws ArgumentNullException if either is null when writing.
    /// </summary>
    public string new_user_start_day { get; set; }
    public string new_user_end_day { get; set; }
    /// <summary>
    /// Each reward slot is three ints in value, id and number order. Slots 1 to 6 follow one
    /// another with no count prefix, so the slot count is fixed by this class.
    /// </summary>
    public int new_user_reward_value1 { get; set; }
    public int new_user_reward_id1 { get; set; }
    public int new_user_reward_number1 { get; set; }
    public int new_user_reward_value2 { get; set; }
    public int new_user_reward_id2 { get; set; }
    public int new_user_reward_number2 { get; set; }
    public int new_user_reward_value3 { get; set; }
    public int new_user_reward_id3 { get; set; }
    public int new_user_reward_number3 { get; set; }
        public int new_user_reward_value4 { get; set; }
        public int new_user_reward_id4 { get; set; }
    public int new_user_reward_number4 { get; set; }
    public int new_user_reward_value5 { get; set; }
    public int new_user_reward_id5 { get; set; }
    public int new_user_reward_number5 { get; set; }
    public int new_user_reward_value6 { get; set; }
    public int new_user_reward_id6 { get; set; }
    public int new_user_reward_number6 { get; set; }
    public int Key { get { return new_user_id; } }
    public void Write(BinaryWriter bw)
    {
        // Example layout: the id takes 4 bytes, then each day string is written as a 7-bit length
        // prefix plus UTF-8 bytes, so "a" takes 2 bytes, then come 72 bytes of reward ints.
        bw.Write(new_user_id);
        bw.Write(new_user_start_day);
        bw.Write(new_user_end_day);
        bw.Write(new_user_reward_value1);
        bw.Write(new_user_reward_id1);
        bw.Write(new_user_reward_number1);
        bw.Write(new_user_reward_value2);
        bw.Write(new_user_reward_id2);
        bw.Write(new_user_reward_number2);
        bw.Write(new_user_reward_value3);
        bw.Write(new_user_reward_id3);
        bw.Write(new_user_reward_number3);
        bw.Write(new_user_reward_value4);
        bw.Write(new_user_reward_id4);
        bw.Write(new_user_reward_number4);
        bw.Write(new_user_reward_value5);
        bw.Write(new_user_reward_id5);
        bw.Write(new_user_reward_number5);
        bw.Write(new_user_reward_value6);
        bw.Write(new_user_reward_id6);
        bw.Write(new_user_reward_number6);
    }

    public static WelcomeGiftDB Read(BinaryReader br)
    {
        // Object-initializer assignments run in textual order, which is what keeps these reads
        // aligned with Write.
        return new WelcomeGiftDB()
        {
            new_user_id = br.ReadInt32(),
            new_user_start_day = br.ReadString(),
            new_user_end_day = br.ReadString(),
            new_user_reward_value1 = br.ReadInt32(),
            new_user_reward_id1 = br.ReadInt32(),
            new_user_reward_number1 = br.ReadInt32(),
            new_user_reward_value2 = br.ReadInt32(),
            new_user_reward_id2 = br.ReadInt32(),
            new_user_reward_number2 = br.ReadInt32(),
            new_user_reward_value3 = br.ReadInt32(),
            new_user_reward_id3 = br.ReadInt32(),
            new_user_reward_number3 = br.ReadInt32(),
                new_user_reward_value4 = br.ReadInt32(),
            new_user_reward_id4 = br.ReadInt32(),
            new_user_reward_number4 = br.ReadInt32(),
            new_user_reward_value5 = br.ReadInt32(),
            new_user_reward_id5 = br.ReadInt32(),
            new_user_reward_number5 = br.ReadInt32(),
            new_user_reward_value6 = br.ReadInt32(),
            new_user_reward_id6 = br.ReadInt32(),
            new_user_reward_number6 = br.ReadInt32()
        };
    }
}

public class WelcomeGiftDBs : IDataList<WelcomeGiftDB, int>
{
    public WelcomeGiftDBs() { }

    /// <summary>
    /// Null until assigned.
    /// </summary>
    public List<WelcomeGiftDB> DataList { get; set; }
}
