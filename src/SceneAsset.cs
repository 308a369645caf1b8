/*
 * Loads a scene additively and keeps only the root object carrying a BIND component, exposing that
 * component as Bind; every other root object is destroyed. GetLoadObservableWithAddLevel loads
 * that base scene first, then each extra scene, and keeps one inactive root object per extra scene
 * in SubSceneBindObj with its canvas camera set. GetUnloadObservable fades in the loading curtain,
 * unloads the scene and clears Bind, so Loaded turns false again. Each method builds its
 * observable with Observable.Create, so nothing runs until subscription, and every subscription
 * starts the work again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UniRx;

public class SceneAsset<BIND> where BIND : MonoBehaviour
{
    public readonly string SceneName;
    public Dictionary<string, GameObject> SubSceneBindObj = new Dictionary<string, GameObject>();
    public BIND Bind { get; private set; }

    public bool Loaded => null != Bind;

    public SceneAsset(string sceneName)
    {
        SceneName = sceneName;
    }

    /// <summary>
    /// Emits once and completes after every name in addLevelNames has finished loading. Duplicate
    /// names make loadedFlag.Add throw, and with no names no callback ever runs, so nothing is
    /// emitted.
    /// </summary>
    public IObservable<Unit> GetLoadObservableWithAddLevel(params string[] addLevelNames)
    {
        return Observable.Create<Unit>(observer =>
        {
            // The extra scenes are started from DoOnCompleted, so they begin only after the base
            // scene has loaded and Bind is set; if the base load errors, none of them start.
            var loadBaseLevel = GetLoadObservable()
                .DoOnCompleted(() =>
                {
                    var loadedFlag = new Dictionary<string, bool>();
                    for (var i = 0; i < addLevelNames.Length; i++)
                    {
                        var addSceneName = addLevelNames[i];
                        loadedFlag.Add(addSceneName, false);

                        Assets.LoadLevelAdditive(addSceneName,
                            () =>
                            {
                                var curScene = SceneManager.GetSceneByName(addSceneName);
                                var rootObjs = curScene.GetRootGameObjects();
                                // This takes the first root object with any MonoBehaviour, not
                                // specifically a SubScene, and the next lines expect that object
                                // to carry a SubScene component.
                                var bindObj = rootObjs.Where(elem =>
                                {
                                    var ret = elem.GetComponent<MonoBehaviour>();
                                    return null != ret;
                                }).FirstOrDefault();
                                // Add throws if this scene name is already a key, for example from
                                // an earlier call on the same instance, because entries are never
                                // removed here.
                                SubSceneBindObj.Add(addSceneName, bindObj);
                                var subBind = bindObj.GetComponent<SubScene>();
                                subBind.Canvas.worldCamera = App.Instance.GetSceneCamera(addSceneName);

                                foreach (var obj in rootObjs)
                                {
                                    if (obj == bindObj)
                                        continue;

                                    UnityEngine.Object.Destroy(obj);
                                }
                                
                                loadedFlag[addSceneName] = true;
                                bindObj.SetActive(false);

                                // Example: for names A and B, A's callback sees A true and B false
                                // and waits, then B's callback finds all true and completes the
                                // observer.
                                var loadedAll = loadedFlag.All(pair => pair.Value);
                                if (loadedAll)
                                {
                                    GC.Collect();
                                    observer.OnNext(Unit.Default);
                                    observer.OnCompleted();
                                }
                                
                            });
                    }
                })
                .Subscribe();
            // Disposing the outer subscription disposes only the base-load subscription.
            return Disposable.Create(loadBaseLevel.Dispose);
        });
    }

    public IObservable<Unit> GetLoadObservable()
    {
        var observable = Observable.Create<Unit>(
            observer =>
            {
                // A second load while Bind is still set reports an error to the observer.
                if (null != Bind)
                {
                    observer.OnError(new UnityException("Unload first!"));
                }
                var loadLevel = Assets.LoadLevelAdditive(
                    SceneName,
                    () =>
                    {
                        var curScene = SceneManager.GetSceneByName(SceneName);
                        var rootObjs = curScene.GetRootGameObjects();
                        // Only the first root object with a BIND component is kept; any others,
                        // including further BIND holders, are destroyed below.
                        var bindObj = rootObjs.Where(
                                elem =>
                                {
                                    var ret = elem.GetComponent<BIND>();
                                    return null != ret;
                                }
                                ).FirstOrDefault();

                        // If no root object has BIND, bindObj is null and every root object is
                        // destroyed; Bind stays null and the observer gets
                        // MissingComponentException.
                        foreach (var obj in rootObjs)
                        {
                            if (obj == bindObj)
                                continue;

                            UnityEngine.Object.Destroy(obj);
                        }

                        Bind = null != bindObj ? bindObj.GetComponent<BIND>() : null;
                        if (null != bindObj)
                        {
                            GC.Collect();
                            observer.OnNext(Unit.Default);
                            observer.OnCompleted();
                        }
                        else
                        {
                            observer.OnError(new MissingComponentException());
                        }
                    });
                return Disposable.Create(loadLevel.Dispose);
            });
        return observable;
    }

    /// <summary>
    /// Bind is cleared only in the unload callback, so Loaded stays true while the curtain fades
    /// in.
    /// </summary>
    public IObservable<Unit> GetUnloadObservable()
    {
        var observable = Observable.Create<Unit>(
            observer =>
            {
                IDisposable unload = null;
                // FromCoroutine emits when LoadScreenFadeIn finishes, so the unload starts only
                // after the curtain has faded in; until then unload stays null, which is why the
                // disposer checks it.
                var loadScreen = Observable.FromCoroutine(App.Instance.LoadingCurtain.LoadScreenFadeIn)
                    .Subscribe(_ =>
                    {
                        unload = Assets.UnloadLevel(
                            SceneName,
                            () =>
                            {
                                Bind = null;
                                // The Loading coroutine is started without keeping its
                                // subscription, so disposing this observable does not stop it.
                                Observable.FromCoroutine(App.Instance.LoadingCurtain.Loading).Subscribe();
                                observer.OnNext(Unit.Default);
                                observer.OnCompleted();
                            });
                    });
                return Disposable.Create(
                    () =>
                    {
                        loadScreen.Dispose();
                        if (null != unload)
                        {
                            unload.Dispose();
                        }
                    });
            });
        return observable;
    }

}
