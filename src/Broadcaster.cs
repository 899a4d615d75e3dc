/*
 * Simple events in two parts. A Broadcaster only takes listeners. Its nested MIC creates and owns
 * it, and calls all listeners in the order they were added, with or without a value.
 */
using System;

/// <summary>
/// The listening side of an event; only its MIC can Say.
/// </summary>
public class Broadcaster
{
    /// <summary>
    /// Starts as a no-op delegate, so Say never invokes null even with no listeners.
    /// </summary>
    Action listeners = () => { };

    public void Listen(Action listener)
    {
        listeners += listener;
    }

    public class MIC
    {
        public Broadcaster Broadcaster { get; private set; }

        public MIC()
        {
            Broadcaster = new Broadcaster();
        }

        public void Say()
        {
            Broadcaster.listeners();
        }
    }
}

public class Broadcaster<T>
{
    Action<T> listeners = (T value) => { };

    public void Listen(Action<T> listener)
    {
        listeners += listener;
    }

    public class MIC
    {
        public Broadcaster<T> Broadcaster { get; private set; }

        public MIC()
        {
            Broadcaster = new Broadcaster<T>();
        }

        public void Say(T value)
        {
            Broadcaster.listeners(value);
        }
    }
}
