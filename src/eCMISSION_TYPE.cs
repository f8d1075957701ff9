public enum eCMISSION_TYPE : int
{
    /// <summary>
    /// Every value is explicit and the run is contiguous from 0 to 60. MAX is 61 and can size
    /// per-type arrays.
    /// </summary>
    CWIN = 0,
	CGOAL = 1,
	CGOAL2 = 2,
    CCARD1 = 3,
    CCARD2 = 4,
    CSCORE = 5,
    CFP = 6,
    CMATCH = 7,
	GETGP =8,
	GCHF = 9,
	GCHS = 10,
    GCHF2 = 11,
	GCHS3 = 12,
    GCHF3 = 13,
    GCHS4 = 14,
    GCHF4 = 15,
    GCHS5 = 16,
    ENCCO = 17,
	GETGD = 18,
	MATHC = 19,
	MATHF = 20,
	RNKUP = 21,
	SCOUT = 22,
	MATMC = 23,
	MATH2C = 24,
	MATSC = 25,
	EVLCO = 26,
	COLCC = 27,
	COLHM = 28,
	COLGP = 29,
	ACTF = 30,
	GETR3 = 31,
	SPEED = 32,
	MSKU = 33,
	GETFP = 34,
	TMATC = 35,
	GETCR = 36,

	MATNC = 37,
    /// <summary>
    /// The PVP types are a contiguous run from 38 to 42.
    /// </summary>
    PVPRATE = 38,
    PVPWIN = 39,
    PVPTWIN = 40,
    PVPGRAD = 41,
    PVPGD = 42,

    /// <summary>
    /// Item mission types come in the 43 to 48 range.
    /// </summary>
    ITENC = 43, // n번째 강화
	ITSEL = 44, // n장을 판매
    ITGET = 45, // n개 획득
    ITGETF = 46,
	ITEVOL = 47, // n번째 진화
    MSCORE = 48, // 모든 게임에서 골 넣기.

    /// <summary>
    /// The per-mode play counts run from 49 to 60.
    /// </summary>
    ARNWIN = 49, // 아레나에서 N승
    ARNWIN2 = 50,
    PLAYSTORY = 51, // 스토리 경기
    PLAYHARD = 52, // 하드 경기
    PLAYSPACE = 53,
    PLAYGALAXY = 54, // 갤럭시 경기
    PLAYCOLO = 55, // 콜로세움 경기
    DAILYCLEAR = 56,
    CHAMPWIN = 57,
    CHAMPLOSE = 58,
    PLAYCHAMP = 59,
    CCHECK = 60,

    /// <summary>
    /// Whatever is added must take 61 and push MAX up, or arrays sized by MAX will be too short.
    /// </summary>
    MAX = 61,
}
