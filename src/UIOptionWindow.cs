/*
 * Builds and runs the lobby options window, which holds sound volume, language, frame rate, sleep,
 * push notice, haptic, cloud save and EU agreement controls. Initialize wires every control once:
 * sliders and buttons write straight to UserProperty, PhoneInfo, Application or Screen, and then
 * call SetVisualStates to repaint. OpenWindow runs Initialize lazily on first use, pushes
 * closeWindow onto App.BackKeyExecute and fades the window in. The close paths call closeWindow
 * and then pop that entry, so pushes and pops stay paired. The state shared across calls is the
 * isInitialized flag and the cached App reference.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class UIOptionWindow : MonoBehaviour
{
    public RectTransform WindowRect;
    public Button Background;
    public Button Close;

    public Color ColorEnable;
    public Color ColorDisable;

    public Slider BGM;
    public Slider SFX;

    public Button ChangeLangLeft;
    public Button ChangeLangRight;
    public Text LangText;

    public Button FrameLeft;
    public Button FrameRight;
    public UIStringController FrameText;

    public Button PreventSleepLeft;
    public Button PreventSleepRight;
    public UIStringController PreventSleepText;

    public Button PushNoticeLeft;
    public Button PushNoticeRight;
    public UIStringController PushNoticeText;

    public Button RestorePurchase;
    public GameObject RestorePurchaseObj;
    public UIShopIAPInitializeCheck IAPInitializer;

    public Button AllowHapticLeft;
    public Button AllowHapticRight;
    public UIStringController AllowHapticText;
    public GameObject AllowHapticObj;

    public Button AgreementEU;

    public UIStringController CloudName;
    public Button CloudUpload;
    public Color CloudUploadEnableColor;
    public Button CloudDownload;
    public Color CloudDownloadEnableColor;

    /// <summary>
    /// Filled in by Initialize, so every handler and closeWindow depend on Initialize having run
    /// first.
    /// </summary>
    private App App;

    /// <summary>
    /// Stops OpenWindow from wiring the listeners a second time, which would make each click fire
    /// twice.
    /// </summary>
    private bool isInitialized;

    private UIOptionCloudPopup CloudPopup = new UIOptionCloudPopup();

    /// <summary>
    /// Called once from OpenWindow; it only ever adds listeners and never removes them.
    /// </summary>
    public void Initialize()
    {
        App = App.Instance;
        LangText.text = this.App.LanguageWord[PhoneInfo.Language];

        int key = 82000940;
        CloudName.ChangeStringID(key);

        // The background and the close button both close the window and then pop the back-key
        // entry that OpenWindow pushed, which keeps the BackKeyExecute stack balanced.
        Background.onClick.AddListener(() =>
        {
            closeWindow();
            App.BackKeyExecute.Pop();
        });

        Close.onClick.AddListener(() =>
        {
            closeWindow();
            App.BackKeyExecute.Pop();
        });
        // Both close inputs stay disabled until the fade-in subscription in OpenWindow turns them
        // back on, so the window cannot be closed halfway through opening.
        Background.enabled = false;
        Close.enabled = false;


        BGM.value = UserProperty.BGM;
        // DistinctUntilChanged passes a value on only when it differs from the last one; the value
        // is rounded before it is stored, so a slider reading of 0.6 is saved as 1.
        BGM.OnValueChangedAsObservable().DistinctUntilChanged().Subscribe(mu =>
        {
            UserProperty.BGM = Mathf.RoundToInt(mu);
            App.Sound.Bgm.Volumn = UserProperty.BGM;
        });

        SFX.value = UserProperty.SFX;
        // Plays a click on each distinct change so the player hears the new effect volume.
        SFX.OnValueChangedAsObservable().DistinctUntilChanged().Subscribe(sfx =>
        {
            UserProperty.SFX = Mathf.RoundToInt(sfx);
            App.Sound.Fx.Volumn = UserProperty.SFX;
            App.Sound.Fx.Play(eSFXType.UI, "Lobby_TurnOn");
        });

        int langCount = App.LanguageWord.Count;

        // First().Repeat() takes one click and then resubscribes, so each click runs the handler
        // once.
        ChangeLangLeft.OnClickAsObservable().First().Repeat().Subscribe(lng =>
        {
            int index = (int)PhoneInfo.Language;
            // Stepping below the first language wraps to the last. For example, index 0 becomes
            // -1, which is not a key, so Count - 1 is used. This assumes the eLang keys are the
            // contiguous values 0 to Count - 1.
            index--;
            eLang lang = (eLang)index;
            if (!App.LanguageWord.ContainsKey(lang))
            {
                index = App.LanguageWord.Count - 1;
            }
            changeLang((eLang)index);
        });

        ChangeLangRight.OnClickAsObservable().First().Repeat().Subscribe(lng =>
        {
            int index = (int)PhoneInfo.Language;
            // Stepping past the last language finds no key and wraps to 0.
            index++;
            eLang lang = (eLang)index;
            if (!App.LanguageWord.ContainsKey(lang))
            {
                index = 0;
            }
            changeLang((eLang)index);
        });

        // The left button sets 30 fps (Frame 0) and the right button sets 60 fps (Frame 1);
        // SetVisualStates then disables whichever button matches the current state.
        FrameLeft.OnClickAsObservable().First().Repeat().Subscribe(_ =>
        {
            UserProperty.Frame = 0;
            Application.targetFrameRate = 30;
            App.Sound.Fx.Play(eSFXType.UI, "Lobby_TurnOff");
            SetVisualStates();
        });

        FrameRight.OnClickAsObservable().First().Repeat().Subscribe(_ =>
        {
            UserProperty.Frame = 1;
            Application.targetFrameRate = 60;
            App.Sound.Fx.Play(eSFXType.UI, "Lobby_TurnOn");
            SetVisualStates();
        });

        PreventSleepLeft.OnClickAsObservable().First().Repeat().Subscribe(en =>
        {
            UserProperty.PreventSleep = false;
            // -2 is SleepTimeout.SystemSetting and -1 is SleepTimeout.NeverSleep.
            Screen.sleepTimeout = -2;
            App.Sound.Fx.Play(eSFXType.UI, "Lobby_TurnOff");
            SetVisualStates();
        });

        PreventSleepRight.OnClickAsObservable().First().Repeat().Subscribe(en =>
        {
            UserProperty.PreventSleep = true;
            Screen.sleepTimeout = -1;
            App.Sound.Fx.Play(eSFXType.UI, "Lobby_TurnOn");
            SetVisualStates();
        });

        PushNoticeLeft.OnClickAsObservable().First().Repeat().Subscribe(en =>
        {
            UserProperty.PushNotice = false;
            App.UI.ShowPushConsentResult(false);
            App.Sound.Fx.Play(eSFXType.UI, "Lobby_TurnOff");
            SetVisualStates();
        });

        PushNoticeRight.OnClickAsObservable().First().Repeat().Subscribe(en =>
        {
            UserProperty.PushNotice = true;
            App.UI.ShowPushConsentResult(false);
            App.Sound.Fx.Play(eSFXType.UI, "Lobby_TurnOn");
            SetVisualStates();
        });
        // Invoking Close.onClick reuses the whole close path, including the back-key pop, before
        // the cloud popup opens. Invoke works even while Close.enabled is false.
        CloudUpload.OnClickAsObservable().First().Repeat().Subscribe(_ =>
        {
            Close.onClick.Invoke();
            CloudPopup.ShowPopupFirstCloudUpload();
        });

        CloudDownload.OnClickAsObservable().First().Repeat().Subscribe(_ =>
        {
            Close.onClick.Invoke();
            CloudPopup.ShowPopupFirstCloudDownload();
        });

        // Counts the optional rows that are shown, so that the window height can grow to fit them.
        int itemCount = 0;

        RestorePurchaseObj.SetActive(false);
        AllowHapticObj.SetActive(false);
        // Runs after the ChangeStringID call above, so this fixed text is the last text set on
        // CloudName.
        CloudName.SetText("提示：修改属性之后需再次确定才能完成修改");

        // 유럽에만 표시
        if (PhoneInfo.IsEUCountry())
        {
            AgreementEU.gameObject.SetActive(true);
            itemCount++;

            AgreementEU.OnClickAsObservable().First().Repeat().Subscribe(en =>
            {
                GameObject agreementEUwindow = Instantiate(App.UIElements.AgreementEU.gameObject);

                agreementEUwindow.transform.SetParent(GameHost.Bind.Lobby.transform);
                agreementEUwindow.transform.localScale = Vector3.one;
                agreementEUwindow.transform.localPosition = Vector3.zero;
                agreementEUwindow.SetActive(true);
            });
        }
        else
        {
            AgreementEU.gameObject.SetActive(false);
        }

        // Each optional row adds 46 units of height. With the EU row shown, itemCount is 1 and the
        // height grows by 46.
        WindowRect.sizeDelta = new Vector2(WindowRect.sizeDelta.x, WindowRect.sizeDelta.y + itemCount * 46);

        isInitialized = true;

        // Logs each child component together with its position in the GetComponentsInChildren
        // order.
        Component[] child = this.GetComponentsInChildren<Component>();

        for (int i = 0; i < child.Length; i++)
        {
            Debug.Log("组件  name= " + child[i].name + "    position = " + i + "   type = " + child[i].GetType());
        }

        // Hides five objects picked by their position in that order, so the array must hold at
        // least 277 entries. Adding, removing or reordering children in the hierarchy changes
        // which objects these positions refer to.
        child[191].gameObject.SetActive(false);
        child[213].gameObject.SetActive(false);
        child[239].gameObject.SetActive(false);
        child[272].gameObject.SetActive(false);
        child[276].gameObject.SetActive(false);
        
    }

    /// <summary>
    /// Each open refreshes the language label, because the language may have changed since the last
    /// open, and hides the restore button again.
    /// </summary>
    public void OpenWindow()
    {
        if (!isInitialized) Initialize();

        LangText.text = this.App.LanguageWord[PhoneInfo.Language];
        RestorePurchase.gameObject.SetActive(false);
        // Matched by RequestBeastTouchEnable in closeWindow.
        GameHost.LobbyRuler.RequestBeastTouchDisable();
        App.Instance.BackKeyExecute.Push(() => { closeWindow(); });
        SetVisualStates();
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_WindowOpen");
        App.Instance.UI.FadeInWindow(base.gameObject, 16f).Subscribe(_ =>
        {
            Background.enabled = true;
            Close.enabled = true;
        });
    }

    /// <summary>
    /// Updates PhoneInfo first, so the label and App.ChangeLanguage both use the new language.
    /// </summary>
    void changeLang(eLang changed)
    {
        PhoneInfo.Language = changed;
        LangText.text = App.LanguageWord[changed];
        App.Sound.Fx.Play(eSFXType.UI, "Lobby_TurnOn");
        App.ChangeLanguage(PhoneInfo.Language);
    }

    void closeWindow()
    {
        // Runs first, before the window is deactivated.
        PhoneInfo.SetCurrentConfigData();
        base.gameObject.SetActive(false);
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_MenuClick");
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_WindowClose");
        Background.enabled = false;
        Close.enabled = false;
        GameHost.LobbyRuler.RequestBeastTouchEnable();
    }

    /// <summary>
    /// Repaints every toggle from the stored properties. In each pair, the button that would
    /// reapply the current value is greyed and disabled, and the label string ID is switched to
    /// match.
    /// </summary>
    void SetVisualStates()
    {
        // Language arrows wrap around, so both arrows always stay enabled.
        ChangeLangLeft.image.color = ColorEnable;
        ChangeLangRight.image.color = ColorEnable;

        // 60 frame
        if (UserProperty.Frame == 1)
        {
            FrameLeft.image.color = ColorEnable;
            FrameRight.image.color = ColorDisable;

            FrameLeft.enabled = true;
            FrameRight.enabled = false;

            FrameText.ChangeStringID(82000007);
        }
        // 30 frame
        else
        {
            FrameLeft.image.color = ColorDisable;
            FrameRight.image.color = ColorEnable;

            FrameLeft.enabled = false;
            FrameRight.enabled = true;

            FrameText.ChangeStringID(82000008);
        }

        if (UserProperty.PreventSleep == true)
        {
            PreventSleepLeft.image.color = ColorEnable;
            PreventSleepRight.image.color = ColorDisable;

            PreventSleepLeft.enabled = true;
            PreventSleepRight.enabled = false;

            PreventSleepText.ChangeStringID(82000005);
        }
        else
        {
            PreventSleepLeft.image.color = ColorDisable;
            PreventSleepRight.image.color = ColorEnable;

            PreventSleepLeft.enabled = false;
            PreventSleepRight.enabled = true;

            PreventSleepText.ChangeStringID(82000006);
        }

        if (UserProperty.PushNotice == true)
        {
            PushNoticeLeft.image.color = ColorEnable;
            PushNoticeRight.image.color = ColorDisable;

            PushNoticeLeft.enabled = true;
            PushNoticeRight.enabled = false;

            PushNoticeText.ChangeStringID(82000005);
        }
        else
        {
            PushNoticeLeft.image.color = ColorDisable;
            PushNoticeRight.image.color = ColorEnable;

            PushNoticeLeft.enabled = false;
            PushNoticeRight.enabled = true;

            PushNoticeText.ChangeStringID(82000006);
        }

        if (UserProperty.AllowHaptic == true)
        {
            AllowHapticLeft.image.color = ColorEnable;
            AllowHapticRight.image.color = ColorDisable;

            AllowHapticLeft.enabled = true;
            AllowHapticRight.enabled = false;

            AllowHapticText.ChangeStringID(82000005);
        }
        else
        {
            AllowHapticLeft.image.color = ColorDisable;
            AllowHapticRight.image.color = ColorEnable;

            AllowHapticLeft.enabled = false;
            AllowHapticRight.enabled = true;

            AllowHapticText.ChangeStringID(82000006);
        }

        bool HasCloudSave = false;
        // Cloud upload and download are usable only when the network is available and the game
        // service is connected; otherwise they are greyed and disabled.
        if (PhoneInfo.IsEnableNetwork
             && App.GameService.IsConnect)
        {
            HasCloudSave = true;
        }

        if (HasCloudSave)
        {
            CloudUpload.image.color = CloudUploadEnableColor;
            CloudDownload.image.color = CloudDownloadEnableColor;

            CloudUpload.enabled = true;
            CloudDownload.enabled = true;
        }
        else
        {
            CloudUpload.image.color = ColorDisable;
            CloudDownload.image.color = ColorDisable;

            CloudUpload.enabled = false;
            CloudDownload.enabled = false;
        }
    }

    #region Alert Windows
    /// <summary>
    /// Shows a one-button popup. The back key runs the same empty right-button action as the button
    /// does.
    /// </summary>
    public void ShowIOSRestoreFail()
    {
        App.Localize string_locale = App.Instance.Lang;
        UIWindowInfo window = new UIWindowInfo();
        window.Title = string_locale.Word(82000070);
        window.Content = string_locale.Word(82000071);

        window.LBActive = false;
        window.MBActive = false;
        window.RBActive = true;

        window.RBttnText = string_locale.Word(10);
        window.RBttnAction = () =>
        {

        };

        window.BackAction = () =>
        {

            window.RBttnAction();
        };

        window.WidthSize = 150;
        window.HeightSize = 140;

        App.Instance.UI.ShowPopupWindow(window);
    }

    public void ShowIOSRestoreNoItem()
    {
        App.Localize string_locale = App.Instance.Lang;
        UIWindowInfo window = new UIWindowInfo();
        window.Title = string_locale.Word(82000070);
        window.Content = string_locale.Word(82000072);

        window.LBActive = false;
        window.MBActive = false;
        window.RBActive = true;

        window.RBttnText = string_locale.Word(10);
        window.RBttnAction = () =>
        {

        };

        window.BackAction = () =>
        {

            window.RBttnAction();
        };

        window.WidthSize = 150;
        // Same popup layout as ShowIOSRestoreFail, but with different content and a shorter height
        // of 95 instead of 140.
        window.HeightSize = 95;

        App.Instance.UI.ShowPopupWindow(window);
    }
    #endregion
}
