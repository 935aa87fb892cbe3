// Stand-in for the analytics plug-in (GoogleAnalyticsV3 and EventHitBuilder): sends nothing; it logs
// and keeps each event.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public readonly List<EventHitBuilder> events = new List<EventHitBuilder>();

    public void LogEvent(EventHitBuilder builder)
    {
        events.Add(builder);
        Debug.Log("Analytics event: " + builder.category + " " + builder.action + " " + builder.label + " " + builder.value);
    }
}

public class EventHitBuilder
{
    public string category, action, label;
    public long value;

    public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
    public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
    public EventHitBuilder SetEventLabel(string eventLabel) { label = eventLabel; return this; }
    public EventHitBuilder SetEventValue(long eventValue) { value = eventValue; return this; }
}
