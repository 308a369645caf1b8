/*
 * Gives event channels, without or with one argument, that only the holder of a nested MIC can
 * raise: MIC creates its Broadcaster, hands it out for subscribing, and Say reaches the private
 * say. Subscribe returns an Action removing that listener, and say calls a copy of the list, so
 * listeners may subscribe or cancel during a broadcast.
 */
using System;
using System.Collections.Generic;

public class Broadcaster
{
    public class MIC
    {
        public MIC()
        {
            Broadcaster = new Broadcaster();
        }

        public Broadcaster Broadcaster { get; private set; }

        public void Say()
        {
            Broadcaster.say();
        }
    }

    private readonly List<Action> listeners = new List<Action>();

    // Returns the canceler of this subscription.
    public Action Subscribe(Action listener)
    {
        listeners.Add(listener);
        // Remove takes out the first equal delegate, so a listener added twice needs both
        // cancelers.
        return () => listeners.Remove(listener);
    }

    public void SubscribeOnce(Action listener)
    {
        Action canceler = null;
        canceler = Subscribe(() =>
        {
            // Canceling before calling means the listener runs once even if it raises the same
            // broadcaster again.
            canceler();
            listener();
        });
    }

    private void say()
    {
        foreach (Action listener in listeners.ToArray())
        {
            listener();
        }
    }
}

public class Broadcaster<T>
{
    public class MIC
    {
        public MIC()
        {
            Broadcaster = new Broadcaster<T>();
        }

        public Broadcaster<T> Broadcaster { get; private set; }

        public void Say(T value)
        {
            Broadcaster.say(value);
        }
    }

    private readonly List<Action<T>> listeners = new List<Action<T>>();

    // Returns the canceler of this subscription.
    public Action Subscribe(Action<T> listener)
    {
        listeners.Add(listener);
        return () => listeners.Remove(listener);
    }

    private void say(T value)
    {
        foreach (Action<T> listener in listeners.ToArray())
        {
            listener(value);
        }
    }
}
