// Stand-in for the Google Analytics v4 plug-in: an analytics service, not rebuilt. Each hit is
// logged as one line and nothing is sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    /// <summary>
    /// Logs only the category and action; the plug-in's EventHitBuilder also takes a label and a
    /// value, which this stub's builder has no setters for.
    /// </summary>
    public void LogEvent(EventHitBuilder builder)
    {
        Debug.Log("GoogleAnalytics event: category=" + builder.category + " action=" + builder.action);
    }

    public void LogTiming(TimingHitBuilder builder)
    {
        Debug.Log("GoogleAnalytics timing: category=" + builder.category + " interval=" + builder.interval
            + " name=" + builder.name + " label=" + builder.label);
    }
}

public class EventHitBuilder
{
    internal string category, action;
    public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
    public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
}

public class TimingHitBuilder
{
    internal string category, name, label;
    internal long interval;
    public TimingHitBuilder SetTimingCategory(string timingCategory) { category = timingCategory; return this; }
    public TimingHitBuilder SetTimingInterval(long timingInterval) { interval = timingInterval; return this; }
    public TimingHitBuilder SetTimingName(string timingName) { name = timingName; return this; }
    public TimingHitBuilder SetTimingLabel(string timingLabel) { label = timingLabel; return this; }
}
