// Stand-in for UniRx.Observable: the factories and operators the game calls, driven by the engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public static class Observable
    {
        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe)
        {
            return new AnonymousObservable<T>(subscribe);
        }

        public static IObservable<T> Return<T>(T value)
        {
            return Create<T>(o =>
            {
                o.OnNext(value);
                o.OnCompleted();
                return Disposable.Create(null);
            });
        }

        // One value per frame, from the frame after the subscription on.
        public static IObservable<long> EveryUpdate()
        {
            return Create<long>(o => MainThreadDispatcher.StartMicro(EveryUpdateCore(o)));
        }

        // Runs the routine as a coroutine (all yield instructions work); one value and completion when it ends.
        public static IObservable<Unit> FromCoroutine(Func<IEnumerator> coroutine, bool publishEveryYield = false)
        {
            return Create<Unit>(o =>
            {
                AnonymousDisposable cancel = new AnonymousDisposable(null);
                MainThreadDispatcher.Instance.StartCoroutine(CoroutineCore(coroutine(), publishEveryYield, o, cancel));
                return cancel;
            });
        }

        // Steps the routine once per frame on the dispatcher: only null (one frame) and nested enumerators count.
        public static IObservable<Unit> FromMicroCoroutine(Func<IEnumerator> coroutine, bool publishEveryYield = false, FrameCountType frameCountType = FrameCountType.Update)
        {
            // frameCountType is ignored here and the routine always steps in the dispatcher's
            // Update, whereas UniRx steps it in FixedUpdate or at the end of the frame when those
            // values are passed.
            return Create<Unit>(o => MainThreadDispatcher.StartMicro(MicroCore(coroutine(), publishEveryYield, o)));
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Create<T>(o => source.Subscribe(new AnonymousObserver<T>(x =>
            {
                bool pass;
                try
                {
                    pass = predicate(x);
                }
                catch (Exception e)
                {
                    o.OnError(e);
                    return;
                }
                if (pass)
                {
                    o.OnNext(x);
                }
            }, o.OnError, o.OnCompleted)));
        }

        public static IObservable<T> First<T>(this IObservable<T> source)
        {
            return Create<T>(o => source.Subscribe(new AnonymousObserver<T>(x =>
            {
                o.OnNext(x);
                o.OnCompleted();
            }, o.OnError, () => o.OnError(new InvalidOperationException("sequence is empty")))));
        }

        public static IObservable<T> Repeat<T>(this IObservable<T> source)
        {
            return Create<T>(o =>
            {
                IDisposable current = null;
                bool disposed = false;
                bool subscribing = false;
                bool again = false;
                Action next = null;
                next = () =>
                {
                    if (disposed)
                    {
                        return;
                    }
                    if (subscribing)
                    {
                        again = true;
                        return;
                    }
                    subscribing = true;
                    do
                    {
                        again = false;
                        IDisposable d = source.Subscribe(new AnonymousObserver<T>(o.OnNext, o.OnError, next));
                        if (disposed)
                        {
                            d.Dispose();
                        }
                        current = d;
                    }
                    while (again && !disposed);
                    subscribing = false;
                };
                next();
                return Disposable.Create(() =>
                {
                    disposed = true;
                    if (current != null)
                    {
                        current.Dispose();
                    }
                });
            });
        }

        public static IObservable<T> DistinctUntilChanged<T>(this IObservable<T> source)
        {
            return Create<T>(o =>
            {
                bool hasLast = false;
                T last = default(T);
                return source.Subscribe(new AnonymousObserver<T>(x =>
                {
                    if (hasLast && EqualityComparer<T>.Default.Equals(last, x))
                    {
                        return;
                    }
                    hasLast = true;
                    last = x;
                    o.OnNext(x);
                }, o.OnError, o.OnCompleted));
            });
        }

        public static IObservable<T> DoOnCompleted<T>(this IObservable<T> source, Action onCompleted)
        {
            return Create<T>(o => source.Subscribe(new AnonymousObserver<T>(o.OnNext, o.OnError, () =>
            {
                try
                {
                    onCompleted();
                }
                catch (Exception e)
                {
                    o.OnError(e);
                    return;
                }
                o.OnCompleted();
            })));
        }

        // Values and completion arrive dueTime later in game time (Time.deltaTime, so timeScale counts).
        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return Create<T>(o =>
            {
                List<IDisposable> timers = new List<IDisposable>();
                IDisposable subscription = source.Subscribe(new AnonymousObserver<T>(
                    x => timers.Add(MainThreadDispatcher.After(dueTime, () => o.OnNext(x))),
                    o.OnError,
                    () => timers.Add(MainThreadDispatcher.After(dueTime, o.OnCompleted))));
                return Disposable.Create(() =>
                {
                    subscription.Dispose();
                    foreach (IDisposable timer in timers)
                    {
                        timer.Dispose();
                    }
                });
            });
        }

        public static IObservable<T> DelaySubscription<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return Create<T>(o =>
            {
                IDisposable subscription = null;
                IDisposable timer = MainThreadDispatcher.After(dueTime, () => subscription = source.Subscribe(o));
                return Disposable.Create(() =>
                {
                    timer.Dispose();
                    if (subscription != null)
                    {
                        subscription.Dispose();
                    }
                });
            });
        }

        static IEnumerator EveryUpdateCore(IObserver<long> observer)
        {
            long count = 0;
            while (true)
            {
                observer.OnNext(count++);
                yield return null;
            }
        }

        static IEnumerator CoroutineCore(IEnumerator routine, bool publishEveryYield, IObserver<Unit> observer, AnonymousDisposable cancel)
        {
            // An exception from the routine escapes this coroutine and the observer gets no
            // OnError, whereas UniRx's FromCoroutine catches it and passes it to OnError.
            while (!cancel.IsDisposed && routine.MoveNext())
            {
                if (cancel.IsDisposed)
                {
                    yield break;
                }
                if (publishEveryYield)
                {
                    observer.OnNext(Unit.Default);
                }
                yield return routine.Current;
            }
            if (cancel.IsDisposed)
            {
                yield break;
            }
            if (!publishEveryYield)
            {
                observer.OnNext(Unit.Default);
            }
            observer.OnCompleted();
        }

        static IEnumerator MicroCore(IEnumerator routine, bool publishEveryYield, IObserver<Unit> observer)
        {
            Stack<IEnumerator> stack = new Stack<IEnumerator>();
            stack.Push(routine);
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                IEnumerator nested = top.Current as IEnumerator;
                if (nested != null)
                {
                    stack.Push(nested);
                    continue;
                }
                if (publishEveryYield)
                {
                    observer.OnNext(Unit.Default);
                }
                yield return null;
            }
            if (!publishEveryYield)
            {
                observer.OnNext(Unit.Default);
            }
            observer.OnCompleted();
        }
    }
}
