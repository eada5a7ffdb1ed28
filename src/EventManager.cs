using System;
using System.Collections.Generic;

/// <summary>
/// Named events: listeners registered under a name are called when it is triggered.
/// </summary>
public static class EventManager
{
    static Dictionary<string, Action<EventParam>> events = new Dictionary<string, Action<EventParam>>();

    public static void RegisterListener(string eventName, Action<EventParam> listener)
    {
        Action<EventParam> action;
        events.TryGetValue(eventName, out action);
        events[eventName] = action + listener;
    }

    public static void RemoveListener(string eventName, Action<EventParam> listener)
    {
        Action<EventParam> action;
        if (events.TryGetValue(eventName, out action))
        {
            events[eventName] = action - listener;
        }
    }

    public static void TriggerEvent(string eventName, EventParam param)
    {
        Action<EventParam> action;
        if (events.TryGetValue(eventName, out action) && action != null)
        {
            action(param);
        }
    }
}
