/// <summary>
/// Game event type.
/// </summary>
public class GameEventType {
	public static readonly EventTypeString EventTest = new EventTypeString("Test");
}
