/*
 * Event bus keyed by type. Register creates one Registrations<T> per event type on first use and
 * adds the handler to its delegate. Send invokes every handler for that type, and UnRegister
 * removes one. The returned TypeEventSystemUnRegister keeps the bus and the handler, so the
 * subscription can be dropped later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FrameWork;

public class EventSystemManager : MonoSingle<EventSystemManager>, ITypeEventSystem
{
    private Dictionary<Type, IRegistrations> _EventContainers = new Dictionary<Type, IRegistrations>();

    public IUnRegister Register<T>(Action<T> onEvent) where T : GameEvent
    {
        var eventType = typeof(T);

        if (!_EventContainers.TryGetValue(eventType, out var eventReg))
        {
            // Later Register calls for the same type reuse this entry.
            eventReg = new Registrations<T>();
            _EventContainers.Add(eventType, eventReg);
        }

        (eventReg as Registrations<T>).OnEvent += onEvent;

        return new TypeEventSystemUnRegister<T>(this, onEvent);
    }

    /// <summary>
    /// Sends a fresh default-constructed instance of T.
    /// </summary>
    public void Send<T>() where T : new()
    {
        T e = new T();
        Send<T>(e);
    }

    public void Send<T>(T e)
    {
        // Lookup uses the static type T, so Send<GameEvent>(x) reaches only GameEvent handlers,
        // even when x is a subclass.
        var eventType = typeof(T);

        // Sending a type that nobody has registered does nothing.
        if (_EventContainers.TryGetValue(eventType, out var eventReg))
        {
            (eventReg as Registrations<T>).OnEvent(e);
        }
    }

    public void UnRegister<T>(Action<T> onEvent) where T : GameEvent
    {
        var eventType = typeof(T);

        if (_EventContainers.TryGetValue(eventType, out var eventReg))
        {
            (eventReg as Registrations<T>).OnEvent -= onEvent;
        }
    }
}

public class Registrations<T> : IRegistrations
{
    /// <summary>
    /// Starts as an empty delegate, so Send does not throw after every handler has been removed.
    /// </summary>
    public Action<T> OnEvent = e => { };
}

public struct TypeEventSystemUnRegister<T> : IUnRegister where T : GameEvent
{
    private ITypeEventSystem mTypeEventSystem;
    private Action<T> mOnEvent;

    public TypeEventSystemUnRegister(ITypeEventSystem typeEventSystem, Action<T> onEvent)
    {
        mTypeEventSystem = typeEventSystem;
        mOnEvent = onEvent;
    }

    public void UnRegister()
    {
        // Removes exactly the handler passed to Register, then drops both references.
        mTypeEventSystem.UnRegister<T>(mOnEvent);

        mTypeEventSystem = null;
        mOnEvent = null;
    }
}
