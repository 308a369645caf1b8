/*
 * Gives static access to assets in the Resources folders and handles additive scene loading. Each
 * loader adds a fixed subfolder prefix to the name and calls Resources.Load. GetAllTables loads
 * every TextAsset under Tables/. It sends the one named GameAssets to Encryption.Encrypt.SetDummy
 * and files each of the others under the eTable member whose name matches exactly. The scene
 * helpers wrap SceneManager's async operations as UniRx observables, record the last requested
 * scene name, and return the subscription.
 */
using SimpleAudioSystem;
using System.Collections.Generic;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Assets
{
    #region Constants

    private const string BUILD_INFO_FILE_NAME = "BuildInfo";

    #endregion



    #region Load

    // Sounds
    public static AudioClip GetMusic(string name) { return Resources.Load<AudioClip>("Sounds/Musics/" + name); }
    public static AudioClip GetSFX(string name) { return Resources.Load<AudioClip>("Sounds/Effects/" + name); }

    // Textures
    public static Texture2D GetTexture(string name) { return Resources.Load<Texture2D>("Textures/" + name); }

    // Effects
    public static T GetEffect<T>(string name) where T : Component
    {
        // Resources.Load returns null when no prefab is at the path, and then GetComponent throws
        // a NullReferenceException. A prefab without a T component gives null instead.
        GameObject prefab = GetObject("Effects/" + name);
        return prefab.GetComponent<T>();
    }

    // Elements
    public static T GetElement<T>(string name) where T : ScriptableObject { return Resources.Load<T>("Elements/" + name); }

    // Tables
    public static Dictionary<eTable, TextAsset> GetAllTables()
    {
        Dictionary<eTable, TextAsset> tableDictionary = new Dictionary<eTable, TextAsset>();
        TextAsset[] assets = Resources.LoadAll<TextAsset>("Tables/");

        for (int i = 0; i < assets.Length; ++i)
        {
            if ("GameAssets" == assets[i].name)
            {
                // The GameAssets text goes to the encryption helper and is never added to the
                // returned dictionary.
                Encryption.Encrypt.SetDummy(assets[i].text);
            }
            else
            {
                // An asset whose name matches no eTable member is silently skipped.
                foreach (eTable et in Enum.GetValues(typeof(eTable)))
                {
                    if (Enum.GetName(typeof(eTable), et) == assets[i].name)
                    {
                        // If two loaded assets have the same name, the second Add throws an
                        // ArgumentException.
                        tableDictionary.Add(et, assets[i]);
                        break;
                    }
                }
            }
        }
        return tableDictionary;
    }

    //버전 파일
    public static TextAsset GetBuildInfo()
    {
        return Resources.Load<TextAsset>(BUILD_INFO_FILE_NAME);
    }

    // Prefabs
    public static GameObject GetObject(string path) { return Resources.Load<GameObject>(path); }

    #endregion



    #region Scene

    public static string CurrentSceneName
    {
        get;
        private set;
    }

    public static IDisposable LoadLevelAdditive(string sceneName, Action onCompleted, Action<float> progressAction = null)
    {

        // This is set before loading starts, so it names the requested scene even while it is
        // still loading. UnloadLevel never changes it.
        CurrentSceneName = sceneName;

        if (progressAction != null)
        {
            // Progress<float> passes load progress to progressAction, and DoOnCompleted runs
            // onCompleted when the operation finishes.
            return SceneManager.LoadSceneAsync(sceneName, UnityEngine.SceneManagement.LoadSceneMode.Additive)
                   .AsObservable(new Progress<float>(progressAction))
                   .DoOnCompleted(onCompleted)
                   .Subscribe();
        }

        return SceneManager.LoadSceneAsync(sceneName, UnityEngine.SceneManagement.LoadSceneMode.Additive)
               .AsObservable()
               .DoOnCompleted(onCompleted)
               .Subscribe();
    }

    /// <summary>
    /// With no callback, the unload still runs; only the completion hook is left out.
    /// </summary>
    public static IDisposable UnloadLevel(string sceneName, Action onCompleted = null)
    {

        if (onCompleted != null)
        {
            return SceneManager.UnloadSceneAsync(sceneName)
                   .AsObservable()
                   .DoOnCompleted(onCompleted)
                   .Subscribe();
        }

        return SceneManager.UnloadSceneAsync(sceneName)
               .AsObservable()
               .Subscribe();
    }

    #endregion
}
