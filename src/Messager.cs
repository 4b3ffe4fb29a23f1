/*
 * Provides a static event bus keyed by string in four arities, for zero to three arguments. Each
 * class, and each closed generic type, has its own static table, so Messenger<int> and
 * Messenger<string> listeners under one name never see each other. AddListener chains a handler
 * onto the multicast delegate for the name. RemoveListener takes it off and drops the name once
 * the chain is empty. Invoke calls the chain in the order the handlers were added. Add and Remove
 * lock the table; Invoke reads it without the lock.
 */
using System;
using System.Collections.Generic;



public static class Messenger
{
    /// <summary>
    /// Values are multicast delegates of the arity's Callback type. Adding a null handler to a new
    /// name stores a null value, which Invoke then skips.
    /// </summary>
    static Dictionary<string , Delegate> eventTable = new Dictionary<string , Delegate> ( );

    public static void AddListener (string eventType , Callback handler)
    {
        lock (eventTable)
        {
            // The key is inserted with null first so that the read on the next line does not
            // throw. Combine with a null left side returns just the handler.
            if (!eventTable.ContainsKey ( eventType ))
                eventTable.Add ( eventType , null );
            // Combine does not deduplicate, so a handler added twice runs twice per Invoke.
            eventTable[eventType] = (Callback)Delegate.Combine ( (Callback)eventTable[eventType] , handler );
        }
    }


    public static void RemoveListener (string eventType , Callback handler)
    {
        lock (eventTable)
        {
            if (eventTable.ContainsKey ( eventType ))
            {
                // Delegate.Remove takes out only the last occurrence of the handler, so a handler
                // added twice and removed once still runs once.
                eventTable[eventType] = (Callback)Delegate.Remove ( (Callback)eventTable[eventType] , handler );

                if (eventTable[eventType] == null)
                    eventTable.Remove(eventType);
            }
        }
    }

    public static void Invoke (string eventType)
    {
        Delegate d;
        // An event name with no listeners does nothing.
        if (eventTable.TryGetValue ( eventType , out d ))
        {
            Callback callback = d as Callback;
            if (callback != null)
            {
                // An exception in one handler stops the rest of the chain and propagates to the
                // caller of Invoke.
                callback ( );
            }
        }
    }
}

/// <summary>
/// The table is static per closed generic type, so every T gets its own set of event names.
/// </summary>
public static class Messenger<T>
{
    static Dictionary<string , Delegate> eventTable = new Dictionary<string , Delegate> ( );

    public static void AddListener (string eventType , Callback<T> handler)
    {
        lock (eventTable)
        {
            if (!eventTable.ContainsKey ( eventType ))
                eventTable.Add ( eventType , null );
            eventTable[eventType] = (Callback<T>)Delegate.Combine ( eventTable[eventType] , handler );
        }
    }

    public static void RemoveListener (string eventType , Callback<T> handler)
    {
        lock (eventTable)
        {
            if (eventTable.ContainsKey ( eventType ))
            {
                eventTable[eventType] = (Callback<T>)Delegate.Remove ( (Callback<T>)eventTable[eventType] , handler );
                if (eventTable[eventType] == null)
                    eventTable.Remove(eventType);
            }
        }
    }

    /// <summary>
    /// The delegate is captured before it is called and delegates are immutable, so listeners added
    /// or removed during the call only take effect on the next Invoke.
    /// </summary>
    public static void Invoke (string eventType , T arg1)
    {
        Delegate d;
        if (eventTable.TryGetValue ( eventType , out d ))
        {
            Callback<T> callback = d as Callback<T>;
            if (callback != null)
            {
                callback ( arg1 );
            }
        }
    }
}

/// <summary>
/// Works like the one-argument version, with two arguments of types T and U.
/// </summary>
public static class Messenger<T , U>
{
    static Dictionary<string , Delegate> eventTable = new Dictionary<string , Delegate> ( );

    public static void AddListener (string eventType , Callback<T , U> handler)
    {
        lock (eventTable)
        {
            if (!eventTable.ContainsKey ( eventType ))
                eventTable.Add ( eventType , null );
            eventTable[eventType] = (Callback<T , U>)Delegate.Combine ( eventTable[eventType] , handler );
        }
    }

    public static void RemoveListener (string eventType , Callback<T , U> handler)
    {
        lock (eventTable)
        {
            if (eventTable.ContainsKey ( eventType ))
            {
                eventTable[eventType] = (Callback<T , U>)Delegate.Remove ( (Callback<T , U>)eventTable[eventType] , handler );

                if (eventTable[eventType] == null)
                    eventTable.Remove(eventType);
            }
        }
    }

    public static void Invoke (string eventType , T arg1 , U arg2)
    {
        Delegate d;

        if (eventTable.TryGetValue ( eventType , out d ))
        {
            Callback<T , U> callback = d as Callback<T , U>;
            if (callback != null)
            {
                callback ( arg1 , arg2 );
            }
        }
    }
}

/// <summary>
/// Works like the one-argument version, with three arguments of types T, U and V.
/// </summary>
public static class Messenger<T , U , V>
{
    static Dictionary<string , Delegate> eventTable = new Dictionary<string , Delegate> ( );

    public static void AddListener (string eventType , Callback<T , U , V> handler)
    {
        lock (eventTable)
        {
            if (!eventTable.ContainsKey ( eventType ))
                eventTable.Add ( eventType , null );
            eventTable[eventType] = (Callback<T , U , V>)Delegate.Combine ( eventTable[eventType] , handler );
        }
    }

    public static void RemoveListener (string eventType , Callback<T , U , V> handler)
    {
        lock (eventTable)
        {
            if (eventTable.ContainsKey ( eventType ))
            {
                eventTable[eventType] = (Callback<T , U , V>)Delegate.Remove ( (Callback<T , U , V>)eventTable[eventType] , handler );

                if (eventTable[eventType] == null)
                    eventTable.Remove(eventType);
            }
        }
    }

    public static void Invoke (string eventType , T arg1 , U arg2 , V arg3)
    {
        Delegate d;
        if (eventTable.TryGetValue ( eventType , out d ))
        {
            Callback<T , U , V> callback = d as Callback<T , U , V>;
            if (callback != null)
            {
                callback ( arg1 , arg2 , arg3 );
            }
        }
    }
}
