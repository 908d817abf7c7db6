using UnityEngine;

/// <summary>
/// イベントデータの基底 (EventManager.TriggerEvent に渡す)
/// </summary>
public abstract class BaseEventData : ScriptableObject
{
	public abstract int Type { get; }

	public abstract string TypeName { get; }
}
