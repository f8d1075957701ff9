/// <summary>
/// Connection URL choices, numbered from one after NOTHING at zero; MAX is three, one past the last
/// choice.
/// </summary>
public enum eCONNECTURL {
	NOTHING = 0,
	AKAMAI = 1,
	ALIYUN = 2,
	
	MAX = 3,
}
