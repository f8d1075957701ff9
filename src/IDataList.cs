using System.Collections.Generic;

/// <summary>
/// The rows of one table.
/// </summary>
public interface IDataList<T, K>
{
	List<T> DataList { get; set; }
}
