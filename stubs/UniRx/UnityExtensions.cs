// Stand-in for UniRx's Unity adapters: UnityEvent.AsObservable, Button.OnClickAsObservable, Slider.OnValueChangedAsObservable, AsyncOperation.AsObservable.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UniRx
{
    public static class UnityEventExtensions
    {
        public static IObservable<Unit> AsObservable(this UnityEvent unityEvent)
        {
            return Observable.Create<Unit>(o =>
            {
                UnityAction call = () => o.OnNext(Unit.Default);
                unityEvent.AddListener(call);
                return Disposable.Create(() => unityEvent.RemoveListener(call));
            });
        }
    }

    public static class UnityUIComponentExtensions
    {
        public static IObservable<Unit> OnClickAsObservable(this Button button)
        {
            return button.onClick.AsObservable();
        }

        // Starts with the current value, then every change.
        public static IObservable<float> OnValueChangedAsObservable(this Slider slider)
        {
            return Observable.Create<float>(o =>
            {
                o.OnNext(slider.value);
                UnityAction<float> call = o.OnNext;
                slider.onValueChanged.AddListener(call);
                return Disposable.Create(() => slider.onValueChanged.RemoveListener(call));
            });
        }
    }

    public static class AsyncOperationExtensions
    {
        // Checks the operation once per frame; gives the operation and completes when it is done.
        public static IObservable<AsyncOperation> AsObservable(this AsyncOperation asyncOperation, IProgress<float> progress = null)
        {
            return Observable.Create<AsyncOperation>(o => MainThreadDispatcher.StartMicro(Poll(asyncOperation, progress, o)));
        }

        static IEnumerator Poll(AsyncOperation asyncOperation, IProgress<float> progress, IObserver<AsyncOperation> observer)
        {
            while (!asyncOperation.isDone)
            {
                if (progress != null)
                {
                    progress.Report(asyncOperation.progress);
                }
                yield return null;
            }
            if (progress != null)
            {
                progress.Report(asyncOperation.progress);
            }
            observer.OnNext(asyncOperation);
            observer.OnCompleted();
        }
    }
}
