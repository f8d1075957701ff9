public enum eBBSListType : int
{
    /// <summary>
    /// The values follow index parity, 0 for odd and 1 for even.
    /// </summary>
    ODD = 0, //홀수
    EVEN = 1, //짝수
}
