/*
 * Holds a rank value and four reward slots, each a value, id and number triple, under a numeric
 * id. Each record is fourteen consecutive Int32 values, 56 bytes. Entries are gathered in NewUsers
 * and keyed by new_id. Write and Read share one field order, so a new field must go at the same
 * position in both.
 */
using System.Collections.Generic;
using System.IO;

public class NewUser : IData<int>
{
    public NewUser() { }

    public int new_id { get; set; }
    public int new_rank_value { get; set; }
    /// <summary>
    /// Slots 1 to 4 repeat one pattern, and inside each slot the serialized order is value, then
    /// id, then number.
    /// </summary>
    public int new_reward_value1 { get; set; }
    public int new_reward_id1 { get; set; }
    public int new_reward_number1 { get; set; }
    public int new_reward_value2 { get; set; }
    public int new_reward_id2 { get; set; }
    public int new_reward_number2 { get; set; }
    public int new_reward_value3 { get; set; }
    public int new_reward_id3 { get; set; }
    public int new_reward_number3 { get; set; }
        public int new_reward_value4 { get; set; }
        public int new_reward_id4 { get; set; }
    public int new_reward_number4 { get; set; }
    public int Key { get { return new_id; } }
    public void Write(BinaryWriter bw)
    {
        bw.Write(new_id);
        bw.Write(new_rank_value);
        bw.Write(new_reward_value1);
        bw.Write(new_reward_id1);
        bw.Write(new_reward_number1);
        bw.Write(new_reward_value2);
        bw.Write(new_reward_id2);
        bw.Write(new_reward_number2);
        bw.Write(new_reward_value3);
        bw.Write(new_reward_id3);
        bw.Write(new_reward_number3);
        bw.Write(new_reward_value4);
        bw.Write(new_reward_id4);
        bw.Write(new_reward_number4);
    }

    /// <summary>
    /// Reads exactly 56 bytes. A truncated stream makes ReadInt32 throw EndOfStreamException
    /// partway through, so no partly filled object is returned.
    /// </summary>
    public static NewUser Read(BinaryReader br)
    {
        return new NewUser()
        {
            new_id = br.ReadInt32(),
            new_rank_value = br.ReadInt32(),
            new_reward_value1 = br.ReadInt32(),
            new_reward_id1 = br.ReadInt32(),
            new_reward_number1 = br.ReadInt32(),
            new_reward_value2 = br.ReadInt32(),
            new_reward_id2 = br.ReadInt32(),
            new_reward_number2 = br.ReadInt32(),
            new_reward_value3 = br.ReadInt32(),
            new_reward_id3 = br.ReadInt32(),
            new_reward_number3 = br.ReadInt32(),
                new_reward_value4 = br.ReadInt32(),
                new_reward_id4 = br.ReadInt32(),
            new_reward_number4 = br.ReadInt32(),
        };
    }
}

public class NewUsers : IDataList<NewUser, int>
{
    public NewUsers() { }

    /// <summary>
    /// Null until assigned.
    /// </summary>
    public List<NewUser> DataList { get; set; }
}
