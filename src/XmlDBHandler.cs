/// <summary>
/// The flat-table reader for DBManager's record classes.
/// </summary>
public class XmlDBHandler<T, K> : InfoXmlDBHandler<T> where T : IData<K>
{
}
