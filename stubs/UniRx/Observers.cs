// Stand-in helpers for UniRx (not its API): the observable behind Observable.Create and a plain observer of delegates.
using System;
using System.Runtime.ExceptionServices;

namespace UniRx
{
    internal sealed class AnonymousObservable<T> : IObservable<T>
    {
        readonly Func<IObserver<T>, IDisposable> subscribe;

        public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe)
        {
            this.subscribe = subscribe;
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            Sink sink = new Sink(observer);
            sink.Resource = subscribe(sink);
            if (sink.Stopped)
            {
                sink.Dispose();
            }
            return sink;
        }

        // Passes values on until the first OnError/OnCompleted or Dispose, then releases the subscription.
        sealed class Sink : IObserver<T>, IDisposable
        {
            readonly IObserver<T> target;
            internal IDisposable Resource;
            internal bool Stopped;

            public Sink(IObserver<T> target)
            {
                this.target = target;
            }

            public void OnNext(T value)
            {
                if (!Stopped)
                {
                    target.OnNext(value);
                }
            }

            public void OnError(Exception error)
            {
                if (Stopped)
                {
                    return;
                }
                Stopped = true;
                try
                {
                    target.OnError(error);
                }
                finally
                {
                    Dispose();
                }
            }

            public void OnCompleted()
            {
                if (Stopped)
                {
                    return;
                }
                Stopped = true;
                try
                {
                    target.OnCompleted();
                }
                finally
                {
                    Dispose();
                }
            }

            public void Dispose()
            {
                Stopped = true;
                IDisposable r = Resource;
                Resource = null;
                if (r != null)
                {
                    r.Dispose();
                }
            }
        }
    }

    internal sealed class AnonymousObserver<T> : IObserver<T>
    {
        readonly Action<T> onNext;
        readonly Action<Exception> onError;
        readonly Action onCompleted;

        public AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            this.onNext = onNext;
            this.onError = onError ?? Rethrow;
            this.onCompleted = onCompleted;
        }

        public void OnNext(T value)
        {
            if (onNext != null)
            {
                onNext(value);
            }
        }

        public void OnError(Exception error)
        {
            onError(error);
        }

        public void OnCompleted()
        {
            if (onCompleted != null)
            {
                onCompleted();
            }
        }

        static void Rethrow(Exception error)
        {
            ExceptionDispatchInfo.Capture(error).Throw();
        }
    }
}
