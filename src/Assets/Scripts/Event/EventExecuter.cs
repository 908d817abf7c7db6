/*
 * Passes each serialized event data entry, in array order, to the EventManager singleton whenever
 * Exec is called.
 */
using UnityEngine;

public class EventExecuter : MonoBehaviour {
    [SerializeField]
    private BaseEventData[] _ClickEventArray = null;

    public void Exec() {
        // With no array assigned, Exec does nothing.
        if (_ClickEventArray == null)
            return;
        foreach (var data in _ClickEventArray) {
            Singleton<EventManager>.Instance.TriggerEvent(data);
        }
    }

}
