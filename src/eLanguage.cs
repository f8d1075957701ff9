/// <summary>
/// Eleven language codes are numbered zero to ten, with ko first and xu last.
/// </summary>
public enum eLanguage
{
	ko = 0,
	en,
	fr,
	de,
	ja,
	zh_CN,
	zh_TW,
	es,
	pt,
	ru,
	xu
}
