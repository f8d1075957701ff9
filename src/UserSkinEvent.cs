/*
 * Serializes a skin event entry as an Int32 image ID and two Int16 values, 8 fixed bytes, followed
 * by a skin name and a nickname as length-prefixed strings. Entries are listed in UserSkinEvents
 * and keyed by ImageID.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class UserSkinEvent : IData<int>
{
    public UserSkinEvent() { }

    public int ImageID { get; set; }
    public short Type { get; set; }
    public short Scale { get; set; }
    /// <summary>
    /// The text is held only as a Symbol. Each set builds a new Symbol, and Write reads the text
    /// back through GetStrSafe.
    /// </summary>
    public string SkinNameID
    {
        get
        {
            return SkinNameID_Symbol.GetStrSafe();
        }
        set
        {
            SkinNameID_Symbol = new Symbol(value);
        }
    }
    public Symbol SkinNameID_Symbol { get; private set; }
    public string NickName { get; set; }

    public int Key { get { return ImageID; } }
    public void Write(BinaryWriter bw)
    {
        bw.Write(ImageID);
        bw.Write(Type);
        bw.Write(Scale);
        bw.Write(SkinNameID);
        bw.Write(NickName);
    }

    public static UserSkinEvent Read(BinaryReader br)
    {
        return new UserSkinEvent()
        {
            ImageID = br.ReadInt32(),
            Type = br.ReadInt16(),
            Scale = br.ReadInt16(),
            SkinNameID = br.ReadString(),
            NickName = br.ReadString()
        };
    }
}

public class UserSkinEvents : IDataList<UserSkinEvent, int>
{
    public UserSkinEvents() { }

    public List<UserSkinEvent> DataList { get; set; }
}
