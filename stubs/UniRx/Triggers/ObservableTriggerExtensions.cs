// Stand-in for UniRx.Triggers: UpdateAsObservable on a GameObject, through a hidden update trigger component.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx.Triggers
{
    public static class ObservableTriggerExtensions
    {
        // A value each Update of the object; completes when the object is destroyed.
        public static IObservable<Unit> UpdateAsObservable(this GameObject gameObject)
        {
            if (gameObject == null)
            {
                return Observable.Create<Unit>(o =>
                {
                    o.OnCompleted();
                    return Disposable.Create(null);
                });
            }
            ObservableUpdateTrigger trigger = gameObject.GetComponent<ObservableUpdateTrigger>();
            if (trigger == null)
            {
                trigger = gameObject.AddComponent<ObservableUpdateTrigger>();
            }
            return Observable.Create<Unit>(o =>
            {
                trigger.Observers.Add(o);
                return Disposable.Create(() => trigger.Observers.Remove(o));
            });
        }
    }

    internal sealed class ObservableUpdateTrigger : MonoBehaviour
    {
        internal readonly List<IObserver<Unit>> Observers = new List<IObserver<Unit>>();

        void Update()
        {
            foreach (IObserver<Unit> o in Observers.ToArray())
            {
                o.OnNext(Unit.Default);
            }
        }

        void OnDestroy()
        {
            foreach (IObserver<Unit> o in Observers.ToArray())
            {
                o.OnCompleted();
            }
        }
    }
}
