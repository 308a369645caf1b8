using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the object active only while the current language appears in AllowLang, and rechecks on
/// every language change. An empty list keeps it hidden.
/// </summary>
public class UISelfHideByCountry : MonoBehaviour
{
    public List<eLang> AllowLang;

    Action canceler;

    /// <summary>
    /// The subscription stays live after the check hides the object, so a later language change can
    /// bring it back. Awake runs only if the object starts out active.
    /// </summary>
    void Awake()
    {
        Action<eLang> checkk = lang =>
        {
            for (var i = 0; i < AllowLang.Count; i++)
            {
                if (lang == AllowLang[i])
                {
                    this.gameObject.SetActive(true);
                    return;
                }
            }

            this.gameObject.SetActive(false);
        };

        canceler = App.Instance.OnChangeLang.Subscribe(checkk);

        checkk(App.Instance.Lang.Current);
    }

    /// <summary>
    /// Calls the unsubscribe action returned by OnChangeLang.Subscribe, so the callback no longer
    /// reaches a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        canceler();
    }
}
