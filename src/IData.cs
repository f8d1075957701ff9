/// <summary>
/// A table row: DBManager files it under its Key.
/// </summary>
public interface IData<K>
{
	K Key { get; }
}
