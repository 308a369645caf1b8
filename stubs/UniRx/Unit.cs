// Stand-in for UniRx.Unit, UniRx.Disposable and UniRx.FrameCountType.
using System;

namespace UniRx
{
    /// <summary>
    /// ToString here gives the type name, where UniRx's Unit returns "()".
    /// </summary>
    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }

    public enum FrameCountType
    {
        Update
    }

    public static class Disposable
    {
        public static IDisposable Create(Action disposeAction)
        {
            return new AnonymousDisposable(disposeAction);
        }
    }

    // Disposes once; IsDisposed tells running work to stop.
    internal sealed class AnonymousDisposable : IDisposable
    {
        Action action;

        public AnonymousDisposable(Action action)
        {
            this.action = action;
        }

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            Action a = action;
            action = null;
            IsDisposed = true;
            if (a != null)
            {
                a();
            }
        }
    }
}
