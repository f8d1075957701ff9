public class ChatMessage
{
    /// <summary>
    /// {0} and {1} are filled by callers. The colour forms wrap the text in NGUI [RRGGBB]…[-] tags.
    /// </summary>
    public const string PR = "【({0}){1}】";
    public const string SYSTEM = "[FFDBB0]{0}{1}[-]";
    public const string NORMAL = "[FFFFFF]{0}{1}[-]";
    public const string CLUB = "[699AFF]{0}{1}[-]";
    public const string NONE = "{0}{1}";

    public static UnityEngine.Color NORMAL_U = UnityEngine.Color.white;
    /// <summary>
    /// Same RGB as the CLUB tag 699AFF (0x69 = 105, 0x9A = 154, 0xFF = 255), at 0.6 alpha.
    /// </summary>
    public static UnityEngine.Color CLUB_U = new UnityEngine.Color (105.0f / 255.0f, 154.0f / 255.0f, 255.0f / 255.0f, 0.6f);

    public long Sid { get; set; }
    public eChatType ChatType { get; set; }		//채팅 타입(일반,시스템,PR)
    public long Channel { get; set; }			//채팅 채널(월드채널.일반채널이 있을수 있음-채널은 숫자로만 구분.단 PR은 작동불가능)
    public eChatSystemType ChatSystemType { get; set; }
    public string Nickname { get; set; }			//보낸사람
    public string Message { get; set; }			//메세지
    public string OrgMessage { get; set; }			//메세지
    public int GetPath { get; set; }
    public int GetPathParam { get; set; }

    public InvenCard Card { get; set; }			//전달하려는 카드(카드이미지가 틀어가있을경우 터치시.의뢰인장착시 장비하려는 정보 전달)
    public SpiritStone Stone { get; set; }		//전달하려는 스톤(스톤이미지가 틀어가있을경우 터치시.의뢰인장착시 장비하려는 정보 전달)

    /// <summary>
    /// Any message whose nickname equals the local player's counts as mine.
    /// </summary>
    public bool IsMine { get { return Nickname == SingletonBehaviour<PlayerAssetManager>.Instance.NickName; } }

    /// <summary>
    /// Character indices into Message, with the end one excluded. Equal values mean no link.
    /// </summary>
    public int UnderlineStartInd { get; set; }
    public int UnderlineEndInd { get; set; }
    public UnityEngine.Color UnderlineColor { get; set; }
}
