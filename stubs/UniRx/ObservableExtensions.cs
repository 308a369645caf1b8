// Stand-in for UniRx.ObservableExtensions: Subscribe with delegates (an error nobody handles is thrown again).
using System;

namespace UniRx
{
    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source)
        {
            return source.Subscribe(new AnonymousObserver<T>(null, null, null));
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, null, null));
        }
    }
}
