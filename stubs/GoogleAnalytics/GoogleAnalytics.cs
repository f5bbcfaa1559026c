// Stand-in for the Google Analytics plugin for Unity (global namespace), written for this project's
// scripts: a GoogleAnalytics component that prints each hit it is given instead of sending it, and
// the two hit builders the scripts use.
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Formats an event hit as its category and action, adding the value only after SetEventValue was
/// called, and a screen hit as its screen name, then writes the line to standard output.
/// </summary>
public class GoogleAnalytics : MonoBehaviour
{
    public void LogEvent(EventHitBuilder builder)
    {
        StringBuilder hit = new StringBuilder("[GoogleAnalytics] Event: category=").Append(builder.GetEventCategory())
            .Append(", action=").Append(builder.GetEventAction());
        if (builder.HasEventValue())
        {
            hit.Append(", value=").Append(builder.GetEventValue());
        }
        Console.WriteLine(hit.ToString());
    }

    public void LogScreen(AppViewHitBuilder builder)
    {
        Console.WriteLine("[GoogleAnalytics] Screen: " + builder.GetScreenName());
    }
}

public class EventHitBuilder
{
    private string eventCategory = "";
    private string eventAction = "";
    private long eventValue;
    private bool eventValueSet;

    public EventHitBuilder SetEventCategory(string eventCategory)
    {
        this.eventCategory = eventCategory;
        return this;
    }

    public string GetEventCategory()
    {
        return eventCategory;
    }

    public EventHitBuilder SetEventAction(string eventAction)
    {
        this.eventAction = eventAction;
        return this;
    }

    public string GetEventAction()
    {
        return eventAction;
    }

    public EventHitBuilder SetEventValue(long eventValue)
    {
        this.eventValue = eventValue;
        eventValueSet = true;
        return this;
    }

    public long GetEventValue()
    {
        return eventValue;
    }

    public bool HasEventValue()
    {
        return eventValueSet;
    }
}

public class AppViewHitBuilder
{
    private string screenName = "";

    public AppViewHitBuilder SetScreenName(string screenName)
    {
        this.screenName = screenName;
        return this;
    }

    public string GetScreenName()
    {
        return screenName;
    }
}
