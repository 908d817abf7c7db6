/*
 * Gives each distinct type name a number in order of first use: the first name gets 0, the next
 * new name gets 1, and a repeated name reuses its number through the static table shared by all
 * instances.
 */
using System.Collections.Generic;

/// <summary>
/// 名前付きのイベント種類 (同じ名前は同じ番号)
/// </summary>
public class EventTypeString
{
	private static Dictionary<string, int> sTypeTable = new Dictionary<string, int>();

	private int		mType;
	private string	mTypeName;

	public EventTypeString(string typeName)
	{
		mTypeName = typeName;
		if( !sTypeTable.TryGetValue(typeName, out mType) )
		{
			mType = sTypeTable.Count;
			sTypeTable.Add(typeName, mType);
		}
	}

	public int Type {
		get { return mType; }
	}

	public string TypeName {
		get { return mTypeName; }
	}
}
