using System;
using System.Collections.Generic;

/// <summary>
/// Event bus keyed by name; an EType is keyed by its own name. Every listener of an event runs,
/// in the order added.
/// </summary>
public class EventManager
{
    public enum EType
    {
        InstanceMapChange,
        ItemChangeChange,
    }

    private static readonly Dictionary<string, List<Action>> listeners = new Dictionary<string, List<Action>>();

    public static void Add(string eventName, Action handler)
    {
        List<Action> list;
        if (!listeners.TryGetValue(eventName, out list))
        {
            list = new List<Action>();
            listeners.Add(eventName, list);
        }
        list.Add(handler);
    }

    public static void Add(EType type, Action handler)
    {
        Add(type.ToString(), handler);
    }

    public static void Send(string eventName)
    {
        List<Action> list;
        if (!listeners.TryGetValue(eventName, out list))
        {
            return;
        }
        // A listener may add listeners while the event runs; those wait for the next send.
        foreach (var handler in list.ToArray())
        {
            handler();
        }
    }

    public static void Send(EType type)
    {
        Send(type.ToString());
    }
}

namespace Game
{
    /// <summary>
    /// The same bus under the name the Game scripts use.
    /// </summary>
    public class EventManager : global::EventManager
    {
    }
}
