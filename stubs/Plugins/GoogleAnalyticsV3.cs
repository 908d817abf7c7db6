// Stand-in for the Google Analytics for Unity plugin (GoogleAnalyticsV3): records the events it is given, sends nothing.
using System.Collections.Generic;

public class GoogleAnalyticsV3
{
	public static readonly GoogleAnalyticsV3 instance = new GoogleAnalyticsV3();

	public readonly List<string> calls = new List<string>();

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		calls.Add("LogEvent(" + eventCategory + ", " + eventAction + ", " + eventLabel + ", " + value + ")");
	}
}
