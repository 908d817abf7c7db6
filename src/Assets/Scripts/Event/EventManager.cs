using UnityEngine;

/// <summary>
/// イベントマネージャー (EventExecuter から呼ばれる)
/// </summary>
public class EventManager : Singleton<EventManager>
{
	// イベントを発行する (受け取る側はゲーム内に無いのでログのみ)
	public void TriggerEvent(BaseEventData data)
	{
		if( data == null )
		{
			return;
		}
		Debug.Log("TriggerEvent : " + data.TypeName + "(" + data.Type + ")");
	}
}
