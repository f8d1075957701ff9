using System;
using UnityEngine;

///<summary>
/// ChapterPlayState 기본 데이터 클래스
///</summary>
public class GameListData
{
    /// <summary>
    /// Chapter의 Index 번호
    /// 스타트(1, 1)
    /// Normal - n은 부모 스테이지+1
    /// Special - n은 부모 스테이지+1
    /// </summary>
    public int nIndex { get; set; }

    /// <summary>
    /// 부모
    /// </summary>
    public Transform Parent { get; set; }

    /// <summary>
    /// 스타트, Normal, Special 컨텐츠 타입
    /// </summary>
    public eCONTENT eContent { get; set; }

    /// <summary>
    /// 스테이지 챕터 정보
    /// </summary>
    public eCHAPTER eChapter { get; set; }

    /// <summary>
    /// 챕터 정보(뷰 갱신 최소화를 위한)
    /// </summary>
    public Chapter ChapterData { get; set; }

    /// <summary>
    /// 이벤트 테이블과 연계시킨 컨텐츠 종료 되는 시간
    /// </summary>
    public DateTime? EndTime { get; set; }

    /// <summary>
    /// 챕터 컨텐츠 생성 시 이벤트 Action에 연결시킬 펑션
    /// </summary>
    public Action ActCreate { get; set; }
};

///<summary>
/// ChapterPlayState 기본 데이터 중 Normal Stage를 그리기 위한 데이터 클래스
///</summary>
public class GameListNORMALData : GameListData
{
    /// <summary>
    /// Leaves every property at its default, so callers set them afterwards.
    /// </summary>
    public GameListNORMALData()
    {
    }

    /// <summary>
    /// _Count is stored as nIndex. All values are assigned as given, with no checks.
    /// </summary>
    public GameListNORMALData( int _Count, Transform _Parent, eCONTENT _Content, eCHAPTER _Chapter, Chapter _ChapterData, DateTime? _EndTime = null, Action _ActCreate = null)
    {
        nIndex = _Count;
        Parent = _Parent;
        eContent = _Content;
        eChapter = _Chapter;
        ChapterData = _ChapterData;
        EndTime = _EndTime;
        ActCreate = _ActCreate;
    }
};

///<summary>
/// ChapterPlayState 기본 데이터 중 Special Stage를 그리기 위한 데이터 클래스
///</summary>
public class GameListSPECIALData : GameListData
{
    /// <summary>
    /// Leaves every property at its default, so callers set them afterwards.
    /// </summary>
    public GameListSPECIALData()
    {
    }

    /// <summary>
    /// Identical to the normal stage constructor. Only the class type tells a special entry from a
    /// normal one.
    /// </summary>
    public GameListSPECIALData( int _Count, Transform _Parent, eCONTENT _Content, eCHAPTER _Chapter, Chapter _ChapterData, DateTime? _EndTime = null, Action _ActCreate = null)
    {
        nIndex = _Count;
        Parent = _Parent;
        eContent = _Content;
        eChapter = _Chapter;
        ChapterData = _ChapterData;
        EndTime = _EndTime;
        ActCreate = _ActCreate;
    }
};
