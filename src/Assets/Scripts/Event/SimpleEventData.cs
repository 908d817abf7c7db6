/*
 * Supplies Type and TypeName from the name set in the Inspector, creating an EventTypeString on
 * first use and again whenever m_TypeName has changed, so the number returned matches the current
 * name.
 */
using UnityEngine;

/// <summary>
/// 名前だけのイベントデータ (Inspectorで名前を設定)
/// </summary>
public class SimpleEventData : BaseEventData
{
	[SerializeField]
	private string m_TypeName = string.Empty;

	private EventTypeString mEventType;

	public override int Type {
		get { return getEventType().Type; }
	}

	public override string TypeName {
		get { return getEventType().TypeName; }
	}

	private EventTypeString getEventType()
	{
		if( mEventType == null || mEventType.TypeName != m_TypeName )
		{
			mEventType = new EventTypeString(m_TypeName);
		}
		return mEventType;
	}
}
