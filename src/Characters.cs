/*
 * Holds the loaded Character records as the list behind IDataList<Character, int>.
 */
using System.Collections.Generic;

public class Characters : IDataList<Character, int>
{
	public List<Character> DataList { get; set; }
}
