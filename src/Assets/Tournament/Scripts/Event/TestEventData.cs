/*
 * Event data whose Type and TypeName both come from the shared GameEventType.EventTest instance.
 */
using System;

/// <summary>
/// Test event data.
/// </summary>
public class TestEventData : BaseEventData {
	public override int Type {
		get { return GameEventType.EventTest.Type; }
	}

	public override string TypeName {
		get { return GameEventType.EventTest.TypeName; }
	}
}
