/*
 * Boots and runs the game as a single scene-level object. Awake prepares the screen and blocks the
 * back key, then waits for the active scene to change; the handler runs operateSystem, which loads
 * asset elements, parses the data tables (retrying on failure), asks for the Korean and EU
 * agreements and raises the loading curtain, then enters main or editorMain. main installs
 * back-key handling, applies user settings and creates the title page; every Page constructor
 * makes itself CurrentPage and fires the previous page's disposal broadcast. The object also owns
 * a shared pause counter that drives Time.timeScale, the fade coroutines around the ending
 * sequence, time and network checks, and localization through the nested Localize class, whose
 * language is static and shared.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Allanex.Service;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

/// <summary>
/// Reached through the static Instance property, which requires exactly one App in the loaded
/// scenes.
/// </summary>
public class App : MonoBehaviour
{
    /// <summary>
    /// Payload of OnBeastComposite: a beast id and a world position.
    /// </summary>
    public class BeastCompInfo
    {
        public int BeastID;
        public Vector3 Pos;
    }

    /// <summary>
    /// Base for screens: constructing any Page makes it App.CurrentPage and signals that the page
    /// it replaces is gone.
    /// </summary>
    public abstract class Page
    {
        public readonly App App;
        public readonly Broadcaster OnDisposed;

        /// <summary>
        /// Sending end of OnDisposed; in the shown code it is fired by the constructor of whichever
        /// Page is created next.
        /// </summary>
        protected Broadcaster.MIC onDisposedMIC;

        /// <summary>
        /// Called from OnApplicationPause when the app goes to the background.
        /// </summary>
        public abstract void OnApplicationFocusOut();
        /// <summary>
        /// Called from OnApplicationPause on resume, after ApplyUserSetting has run.
        /// </summary>
        public abstract void OnApplicationWakeUp();

        public Page(App app)
        {
            App = app;            
            onDisposedMIC = new Broadcaster.MIC();
            OnDisposed = onDisposedMIC.Broadcaster;

            // This runs inside the base constructor, so a derived page's constructor body has not
            // run yet when listeners of the old page's OnDisposed are called.
            if (app.CurrentPage != null)
                app.CurrentPage.onDisposedMIC.Say();

            app.CurrentPage = this;            
        }
    }

    /// <summary>
    /// Powers of ten used as tier thresholds by Localize.Unit; each group holds the unit, ten times
    /// it and a hundred times it. The sextill group uses 1e18 as its unit.
    /// </summary>
    const double kilo = 1000.0;
    const double kilo10 = 10000.0;
    const double kilo100 = 100000.0;

    const double mill = 1000000.0;
    const double mill10 = 10000000.0;
    const double mill100 = 100000000.0;

    const double bill = 1000000000.0;
    const double bill10 = 10000000000.0;
    const double bill100 = 100000000000.0;

    const double trill = 1000000000000.0;
    const double trill10 = 10000000000000.0;
    const double trill100 = 100000000000000.0;

    const double quadrill = 1000000000000000.0;
    const double quadrill10 = 10000000000000000.0;
    const double quadrill100 = 100000000000000000.0;

    const double sextillion = 1000000000000000000.0;
    const double sextill10 = 10000000000000000000.0;
    const double sextill100 = 100000000000000000000.0;

    public class Localize
    {
        /// <summary>
        /// Static, so every Localize instance shares one language; constructing a new one changes
        /// Current for the instances already handed out too.
        /// </summary>
        static eLang lang;

        public Localize(eLang _lang)
        {
            lang = _lang;
        }

        public eLang Current { get { return lang; } }

        /// <summary>
        /// Looks the id up in the parsed localization table, then picks the entry for the shared
        /// language; it only works after GameHost.GameDB has parsed its tables.
        /// </summary>
        public string Word(int stringID)
        {
            return GameHost.GameDB.LocalizeDic[stringID].Word[lang];
        }

        /// <summary>
        /// Picks the largest tier whose ten-times threshold the value reaches, divides by that
        /// tier's unit and appends the tier's word. From a hundred units upward it prints a whole
        /// number; below that, one optional decimal. Examples: 12,345 gives 12.345, which prints as
        /// "12.3" plus the kilo word; 5,000,000 is under mill10, so it stays in the kilo tier as
        /// "5,000" plus the kilo word.
        /// </summary>
        public string Unit(double digit)
        {
            if (digit >= sextill10)
            {
                double result = (digit / sextillion);

                if (digit >= sextill100)
                {
                    return string.Format("{0:#,###}{1}", result, Word(90000006));
                }
                else
                {
                    return string.Format("{0:#,###.#}{1}", result, Word(90000006));
                }
            }
            else if (digit >= quadrill10)
            {
                double result = (digit / quadrill);

                if (digit >= quadrill100)
                {
                    return string.Format("{0:#,###}{1}", result, Word(90000005));
                }
                else
                {
                    return string.Format("{0:#,###.#}{1}", result, Word(90000005));
                }
            }
            else if (digit >= trill10)
            {
                double result = (digit / trill);

                if (digit >= trill100)
                {
                    return string.Format("{0:#,###}{1}", result, Word(90000004));
                }
                else
                {
                    return string.Format("{0:#,###.#}{1}", result, Word(90000004));
                }
            }
            else if (digit >= bill10)
            {
                double result = (digit / bill);

                if (digit >= bill100)
                {
                    return string.Format("{0:#,###}{1}", result, Word(90000003));
                }
                else
                {
                    return string.Format("{0:#,###.#}{1}", result, Word(90000003));
                }
            }
            else if (digit >= mill10)
            {
                double result = (digit / mill);

                if (digit >= mill100)
                {
                    return string.Format("{0:#,###}{1}", result, Word(90000002));
                }
                else
                {
                    return string.Format("{0:#,###.#}{1}", result, Word(90000002));
                }
            }
            else if (digit >= kilo10)
            {
                double result = (digit / kilo);

                if (digit >= kilo100)
                {
                    return string.Format("{0:#,###}{1}", result, Word(90000001));
                }
                else
                {
                    return string.Format("{0:#,###.#}{1}", result, Word(90000001));
                }
            }
            else
                return string.Format("{0:#,##0}", (int)digit);
        }

        /// <summary>
        /// Rounds first, so no tier can show a fraction that rounding would remove. With shorten
        /// false, values under a billion keep every digit: 123,456,789 prints "123,456,789". With
        /// shorten true the same value goes through Unit, reaches mill100 and prints as "123" plus
        /// the million word.
        /// </summary>
        public string Gold(double digit, bool shorten = true)
        {
            // digit 이 정수 타입이상으로 들어 올수 있으므로, 반올림을 하고 넘어온다.
            digit = Math.Round(digit);

            if (shorten == false)
            {
                if (digit < bill)
                    return string.Format("{0:#,##0}", digit);
                else
                    return Unit(digit);
            }
            else
                return Unit(digit);
        }

        /// <summary>
        /// Shows a minute count as days, hours or minutes. More than 20 leftover hours rounds the
        /// day count up: 4,140 minutes is 2 days 21 hours and shows 3 days. Fewer leftover hours
        /// are dropped, so 1,500 minutes (1 day 1 hour) shows 1 day.
        /// </summary>
        public string TimeMinToDD(int digit)
        {
            var time = TimeSpan.FromMinutes(digit);

            int day = time.Days;
            int hour = time.Hours;

            if (day != 0)
            {
                if(hour > 20)
                {
                    day++;
                }

                return string.Format(Word(90000011), day);
            }
            else
            {
                if (hour > 20)
                {
                    // Under one day but with more than 20 hours, the value is shown as one day
                    // rather than in hours.
                    return string.Format(Word(90000011), 1);
                }
                else if (hour != 0)
                {
                    return string.Format(Word(90000012), hour);
                }
                else
                {
                    // Days and hours are both zero here, so digit is under 60 and the total equals
                    // the minute part.
                    return string.Format(Word(90000013), digit);
                }
            }
        }
        
        /// <summary>
        /// Shows the hour component if it is non-zero, otherwise the full minute count passed in:
        /// 90 minutes shows 1 hour, 45 minutes shows 45 minutes.
        /// </summary>
        public string TimeMinToHH(int digit)
        {
            var time = TimeSpan.FromMinutes(digit);

            int hour = time.Hours;

            if (hour != 0)
            {
                return string.Format(Word(90000012), hour);
            }
            else
            {
                return string.Format(Word(90000013), digit);
            }
        }

        public string TimeSecToHHMMSS(double digit)
        {
            // The cast truncates toward zero, so 59.9 seconds is formatted as 59.
            return TimeSecToHHMMSS((int)digit);
        }

        /// <summary>
        /// Hours appear only when non-zero; minutes and seconds are always two digits. Examples:
        /// 3,725 seconds gives "01:02:05" and 125 seconds gives "02:05".
        /// </summary>
        public string TimeSecToHHMMSS(int digit)
        {
            // 총 시간을 두 자리 시간의 문자열로 반환. ( : 첨부)
            string hh = string.Empty;
            string mm = string.Empty;
            string ss = string.Empty;

            var time = TimeSpan.FromSeconds(digit);
            if (time.Hours > 0)
            {
                hh = string.Format("{0:00}:", time.Hours);
            }
            mm = string.Format("{0:00}:", time.Minutes);
            ss = string.Format("{0:00}", time.Seconds);

            return string.Format("{0}{1}{2}", hh, mm, ss);
        }

        public string TimeMinToHHMM(int digit)
        {
            var time = TimeSpan.FromMinutes(digit);
            string format = string.Empty;

            int hour = time.Hours;
            int min = time.Minutes;

            if (hour != 0 && min != 0)
            {
                // Joins the hour template and the minute template into one format string,
                // renumbering the minute placeholder to {1} so that a single Format call fills
                // both. For 125 minutes it fills 2 hours and 5 minutes.
                format = string.Format("{0} {1}", Word(90000012), Word(90000013).Replace("{0}", "{1}"));
                return string.Format(format, hour, min);
            }
            else if (hour != 0 && min == 0)
            {
                return string.Format(Word(90000012), hour);
            }
            else if (hour == 0 && min != 0)
            {
                return string.Format(Word(90000013), min);
            }
            else
            {
                // Reached only when both parts are zero, so it prints zero minutes.
                return string.Format(Word(90000013), min);
            }
        }

        /// <summary>
        /// Takes the language from PhoneInfo, not from this instance. "MMM" gives the abbreviated
        /// month name of the current thread culture.
        /// </summary>
        public string DateLocalize(System.DateTime date)
        {
            switch (PhoneInfo.Language)
            {
                case eLang.KR:
                case eLang.ZhHans:
                case eLang.ZhHant:
                case eLang.JP:
                    return date.ToString("yyyy.MM.dd HH:mm:ss");
                default:
                    return date.ToString("MMM/dd/yyyy HH:mm:ss");
            }
        }
    }


    /// <summary>
    /// ProcessAgreements sets this to false and then waits each frame until something sets it back
    /// to true.
    /// </summary>
    public bool IsAgreedKR { get; set; }
    public bool IsAgreedEU { get; set; }

    #region MonoBehaviour
    /// <summary>
    /// Runs before the active-scene hook fires, so the popup is hidden, the screen is blacked out
    /// and the back key is blocked before any boot step starts.
    /// </summary>
    private void Awake()
    {
        UI.PopupWindow.gameObject.SetActive(false);
        UI.MakeBlackOutScreen();

        Input.multiTouchEnabled = false;

        RequestWaitBackkey += 1; // Initialize 가 끝나기 전까지는 BackKey를 막는다.

        // While the scene is Initialize, OnApplicationPause ignores resume events.
        CurrentScene = eScene.Initialize;

        TimeErrorCode = eErrorTime.Unknown;

        // 기기 호환성 문제로 추가된 코드. 설정할 수 있는 최대 프레임으로 잡아주는 것이 아이폰6 이후 모델들과의 호환성에서 나은 경향을 보임.
        PhoneInfo.InitializeScreenInfo();

        // Kept off during boot; EndingFinishProcess is the shown place that turns it back on.
        BattleCamera.enabled = false;



        // Starting value only: ApplyUserSetting later sets 60 or 30 from the saved options.
        Application.targetFrameRate = 60;

        // The boot sequence starts from the activated handler, which runs on the next active-scene
        // change.
        SceneManager.activeSceneChanged += activated;
        UI.DismissBlocker();
    }

    /// <summary>
    /// Removes itself on its first call, so the boot sequence runs only once. FromCoroutine emits
    /// when operateSystem finishes, and only then does main or editorMain run. EditorMain sets
    /// Editor before it makes the scene active, so that path reaches editorMain.
    /// </summary>
    static void activated(Scene previous, Scene current)
    {
        SceneManager.activeSceneChanged -= activated;

        var app = App.Instance;

        Observable.FromCoroutine(() => app.operateSystem()).Subscribe(_ =>
        {
            if (app.Editor == null)
                app.main();
            else
                app.editorMain();
        });
    }

    /// <summary>
    /// The order matters: InitializeElements fills UIElements, which ProcessAgreements instantiates
    /// from, and loadGameData must parse the tables before localized words can be looked up.
    /// </summary>
    IEnumerator operateSystem()
    {
        // Initialize 가 시작되었을때 받은 LocalNotification을 취소한다.
        if (this.LocalNoti != null)
        {
            this.LocalNoti.CancelAllRegisterNotifications();
        }

        BuildInfo.Initiaize();
        Sound.Creation(this);
        yield return InitializeElements();
        UI.Initialize();
        yield return null;
        UI.MakeBlackOutScreen();
        yield return null;

        // Parses the tables and sets the language; on failure it shows a retry popup and returns
        // with isCorrectTable false.
        loadGameData();

        yield return new WaitForSecondsRealtime(0.1f);

        // Clears the black-out so the retry popup is visible, then polls each frame until a retry
        // inside loadGameData sets isCorrectTable to true.
        if (isCorrectTable == false)
        {
            UI.ClearBlackOutScreen();
            yield return null;

            while (isCorrectTable == false)
            {
                yield return null;
            }
        }
        yield return null;

        // Agrement 동의를 받자.
        yield return ProcessAgreements();
        yield return null;

        UI.MakeBlackOutScreen();
        LoadingCurtain.Initialize();
        yield return null;
        LoadingCurtain.FinishInitialize();
        yield return null;
        yield return null;
    }

    /// <summary>
    /// Runs the Korean step only when it has not been accepted and the system language is Korean;
    /// otherwise the flag is marked agreed. The EU step is skipped if already accepted; otherwise
    /// it waits for a country code before deciding.
    /// </summary>
    IEnumerator ProcessAgreements()
    {
        if (PhoneInfo.IsKRAgreementAccepted == false)
        {
            if (Application.systemLanguage == SystemLanguage.Korean)
            {
                UI.ClearBlackOutScreen();
                IsAgreedKR = false;

                // The agreement window is parented to App at unit scale and the origin, then
                // SetUIRatio is called so it is sized to the screen.
                GameObject agreementKR = Instantiate(UIElements.AgreementKR.gameObject);
                agreementKR.transform.SetParent(transform);
                agreementKR.transform.localScale = Vector3.one;
                agreementKR.transform.localPosition = Vector3.zero;
                agreementKR.SetActive(true);
                UI.SetUIRatio();
                yield return null;

                while (IsAgreedKR == false)
                {
                    yield return null;
                }
                yield return null;

                // After consent, shows the push-consent result and holds the boot until the splash
                // is no longer active.
                App.Instance.UI.ShowPushConsentResult(true);

                while (UI.Splash.IsActive)
                {
                    yield return null;
                }
            }
            else
            {
                IsAgreedKR = true;
            }
        }

        if (PhoneInfo.IsEUAgreementAccepted)
            yield break;

        // Polls until the native side has reported a country code.
        while (string.IsNullOrEmpty(GetNativeInfo.CountryISOCode))
        {
            yield return null;
        }

        // The literal "empty" is the value that makes this step wait for the locale-based code as
        // well.
        if (GetNativeInfo.CountryISOCode == "empty")
        {
            while (string.IsNullOrEmpty(GetNativeInfo.CountryISOCodeByLocale))
            {
                yield return null;
            }
        }

        yield return new WaitForSeconds(0.1f);

        if (PhoneInfo.IsEUCountry())
        {
            UI.ClearBlackOutScreen();
            IsAgreedEU = false;

            GameObject agreementEU = Instantiate(UIElements.AgreementEU.gameObject);
            agreementEU.transform.SetParent(transform);
            agreementEU.transform.localScale = Vector3.one;
            agreementEU.transform.localPosition = Vector3.zero;
            agreementEU.SetActive(true);
            UI.SetUIRatio();
            yield return null;

            while (IsAgreedEU == false)
            {
                yield return null;
            }
        }
        else
        {
            IsAgreedEU = true;
        }
    }

    /// <summary>
    /// On pause it saves during tutorial step 2000 in World, notifies the page and, in World, adds
    /// a pause request and registers local notifications. On resume it does nothing until a page
    /// exists and boot is past Initialize; in World it releases one pause request, cancels
    /// notifications, reapplies device options and wakes the page.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        // pause 상태 체크
        if (pauseStatus)
        {
            if(UserProperty.Tutorial == 2000 && CurrentScene == eScene.World)
            {
                // 튜토리얼 중에 게임 백그라운드로 가면, 0성 용사가 지급되는 버그 발생
                // 해당 문제로 튜토리얼 중에는 백그라운드로 가면 저장하도록 조치.
                UserProperty.SaveData(true);
            }

            if (this.CurrentPage != null)
            {
                this.CurrentPage.OnApplicationFocusOut();
            }
            if (CurrentScene == eScene.World)
            {
                RequestPauseGame();

                this.LocalNoti.RegisterNotification();
            }
        }
        // resume 상태 체크
        else
        {
            if (CurrentPage == null || CurrentScene == eScene.Initialize)
                return;

            if (CurrentScene == eScene.World)
            {
                RequestResumeGame();
            }

            if (this.LocalNoti != null)
            {
                this.LocalNoti.CancelAllRegisterNotifications();
            }

            ApplyUserSetting();
            CurrentPage.OnApplicationWakeUp();
        }
    }
    #endregion

    #region Editor
    /// <summary>
    /// Set only by EditorMain; when it is non-null, activated calls editorMain instead of main.
    /// </summary>
    public EditorApp Editor { get; private set; }

    /// <summary>
    /// Does nothing outside play mode. It loads the "App" scene additively and, once loaded, stores
    /// the editor and makes that scene active, which fires the activated handler.
    /// </summary>
    public static void EditorMain(EditorApp editor)
    {
        if (Application.isPlaying == false)
            return;

        Assets.LoadLevelAdditive(sceneName, () =>
        {
            Instance.Editor = editor;
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(sceneName));
        }, null);
    }

    void editorMain()
    {

    }
    #endregion

    #region User Setting
    /// <summary>
    /// Order: create the defaults, load the saved data over them, reload status values from the
    /// loaded data, then apply the device options.
    /// </summary>
    public void InitializeUserProperty()
    {
        UserProperty.InitializeUserProperty();
        UserProperty.LoadUserProperty();

        GameHost.GameDB.ReloadStatusValues();

        ApplyUserSetting();
    }

    /// <summary>
    /// Copies the device option data into UserProperty, so these options replace whatever was
    /// loaded from the save. Frame 1 means 60 fps and any other value means 30.
    /// </summary>
    public void ApplyUserSetting()
    {
        var option = PhoneInfo.OptionData;
        UserProperty.BGM = option.BGM;
        UserProperty.SFX = option.SFX;
        UserProperty.Frame = option.Frame;
        UserProperty.PreventSleep = option.PreventSleep;
        UserProperty.PushNotice = option.PushNotice;
        UserProperty.DidRating = option.DidRating;
        UserProperty.AllowHaptic = option.AllowHaptic;

        Sound.Bgm.Volumn = UserProperty.BGM;
        Sound.Fx.Volumn = UserProperty.SFX;

        if(UserProperty.Frame == 1)
        {
            Application.targetFrameRate = 60;
        }
        else
        {
            Application.targetFrameRate = 30;
        }

        if(UserProperty.PreventSleep == true)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
        else
        {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }
    }
    #endregion

    #region Initialize
    /// <summary>
    /// Scene name that EditorMain loads and activates.
    /// </summary>
    const string sceneName = "App";
    static App instance;

    /// <summary>
    /// Searches the scene only while the cached reference compares equal to null; Unity's equality
    /// check also treats a destroyed App as null, so a new search runs then. One match is cached,
    /// several throw, and none throws the second exception.
    /// </summary>
    public static App Instance
    {
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get
        {
            if (instance == null)
            {
                var apps = FindObjectsOfType<App>();
                if (apps.Count() == 1)
                {
                    instance = apps.First();
                }
                else if (apps.Count() > 1)
                {
                    throw new UnityException("App 은 하나만 구동 될 수 있습니다.");
                }
            }

            if (instance == null)
            {
                throw new UnityException("App이 구동되지 않음.");
            }

            return instance;
        }
    }

    /// <summary>
    /// Fills the GameDB prefab dictionaries from four resource linkers, then loads the element
    /// assets and initializes five of them.
    /// </summary>
    IEnumerator InitializeElements()
    {
        yield return null;

        // Resource 링크 가져와서 채우기
        ResourceLinker _wreckLinker = Assets.GetElement<ResourceLinker>("WreckResourceLinker");
        ResourceLinker _bollardLinker = Assets.GetElement<ResourceLinker>("BollardResourceLinker");
        ResourceLinker _probLinker = Assets.GetElement<ResourceLinker>("ProbResourceLinker");
        ResourceLinker _troopLinker = Assets.GetElement<ResourceLinker>("TroopResourceLinker");

        initializeResouceLinkerElement(_wreckLinker, GameHost.GameDB.WreckDic);
        initializeResouceLinkerElement(_bollardLinker, GameHost.GameDB.BollardDic);
        initializeResouceLinkerElement(_probLinker, GameHost.GameDB.ProbDic);
        initializeTroopResouceLinkerElement(_troopLinker, GameHost.GameDB.TroopDBDic);
        

        FXElements = Assets.GetElement<FXElements>("FXElements");
        UIElements = Assets.GetElement<UIElements>("UIElements");
        BeastElements = Assets.GetElement<BeastElements>("BeastElements");
        BossElements = Assets.GetElement<BossElements>("BossElements");
        MapElements = Assets.GetElement<MapElements>("MapElements");
        SpawnElements = Assets.GetElement<SpawnTemplateElements>("SpawnTemplateElements");
        ProjectilePlayerElements = Assets.GetElement<ProjectilePlayerElements>("ProjectilePlayerElements");

        BeastElements.InitializeElement();
        BossElements.InitializeElement(GameHost.GameDB.BossDic);
        MapElements.InitializeElement();
        SpawnElements.InitializeElement();
        UIElements.InitializeElement();

        yield return null;
    }

    /// <summary>
    /// The id is the second segment of each linked object's name split on '_': "X_101" gives 101
    /// and "A_12_b" gives 12. A name without '_' throws IndexOutOfRangeException, a non-numeric
    /// segment throws FormatException, and a duplicate id makes Dictionary.Add throw
    /// ArgumentException.
    /// </summary>
    void initializeResouceLinkerElement(ResourceLinker source, Dictionary<int, GameObject> destDic)
    {
        foreach (var element in source.LinkList)
        {
            string _name = element.name;
            var split = _name.Split('_');
            _name = split[1];
            int id = System.Convert.ToInt32(_name);

            // A direct cast, so an entry that is not a GameObject throws InvalidCastException.
            GameObject insert = (GameObject)element;

            destDic.Add(id, insert);
        }
    }

    /// <summary>
    /// Uses the same id rule as initializeResouceLinkerElement, but stores a TroopDB built from the
    /// prefab together with its TroopPredefinedData component.
    /// </summary>
    void initializeTroopResouceLinkerElement(ResourceLinker source, Dictionary<int, TroopDB> destDic)
    {
        foreach (var element in source.LinkList)
        {
            string _name = element.name;
            var split = _name.Split('_');
            _name = split[1];
            int id = System.Convert.ToInt32(_name);

            GameObject insert = (GameObject)element;
            TroopPredefinedData data = insert.GetComponent<TroopPredefinedData>();
            TroopDB db = new TroopDB(data, insert);

            destDic.Add(id, db);
        }
    }

    /// <summary>
    /// Only the exact name "SubScene_Battle" gets the battle camera; any other name gets the lobby
    /// camera.
    /// </summary>
    public Camera GetSceneCamera(string sceneName)
    {
        if (sceneName == "SubScene_Battle")
            return BattleCamera;

        return LobbyCamera;
    }

    /// <summary>
    /// Written by loadGameData and polled by operateSystem, which does not move past table loading
    /// until it is true.
    /// </summary>
    bool isCorrectTable;

    /// <summary>
    /// The language is applied even when parsing fails, so the retry popup can use localized words.
    /// </summary>
    void loadGameData()
    {
        isCorrectTable = GameHost.GameDB.ParseTables();

        // GetNativeInfo 에 Language 추가.
        eLang _lang = PhoneInfo.Language;

        ChangeLanguage(_lang);

        if (isCorrectTable == true)
            return;

        // Retry path: input is blocked, a temporary object waits one second through its update
        // stream, then parsing is tried again. Destroying the helper inside the callback ends that
        // stream, so each click triggers one retry, and this repeats until parsing succeeds.
        UI.ShowCheckDataPopup(() =>
        {
            UI.CallBlocker(true);

            GameObject waitObj = new GameObject("Wait");
            waitObj.UpdateAsObservable().DelaySubscription(TimeSpan.FromSeconds(1.0f)).Subscribe(__ =>
            {
                UI.DismissBlocker();
                loadGameData();
                Destroy(waitObj);
            });
        });
    }



    public bool IsTimeInitialized { get; set; }

    #endregion

    #region 광고 판정용
    public DateTime LastSeenInterstitialADTime { get; set; }
    #endregion



    #region Init/Exit Game

    [SerializeField] public SoundSystem Sound;
    [SerializeField] public ADService ADs;
    public IAPSystem IAPSystem = new IAPSystem();
    public GameService GameService = new GameService();
    [SerializeField] public CloudService CloudService = new CloudService();
    [SerializeField] public GetCountryISO GetNativeInfo;

    [SerializeField] public UIService UI;
    [SerializeField] public AppsFlyerAnalytics Analytics;
    [SerializeField] public RatePopup RatePopup;
    [SerializeField] public AppTimer AppTimer;
    [SerializeField] public Allanex.Service.LocalNotification LocalNoti;

    [SerializeField] public LoadingCurtain LoadingCurtain;
    [SerializeField] public CanvasScaler LoadingCurtainCanvasScaler;


    /// <summary>
    /// The MIC stays private; outside code receives only its Broadcaster, while Say, which sends,
    /// is on the MIC.
    /// </summary>
    Broadcaster<BeastCompInfo>.MIC onBeastCompositeMIC = new Broadcaster<BeastCompInfo>.MIC();
    public Broadcaster<BeastCompInfo> OnBeastComposite { get { return onBeastCompositeMIC.Broadcaster; } }

    Broadcaster<int>.MIC onNewBeastArrivedMIC = new Broadcaster<int>.MIC();
    public Broadcaster<int> OnNewBeastArrived { get { return onNewBeastArrivedMIC.Broadcaster; } }


    #region ETC Element
    public FXElements FXElements { get; private set; }
    public UIElements UIElements { get; private set; }
    public BeastElements BeastElements { get; private set; }
    public BossElements BossElements { get; private set; }
    public MapElements MapElements { get; private set; }
    public SpawnTemplateElements SpawnElements { get; private set; }
    [SerializeField] public Camera BattleCamera;
    [SerializeField] public Camera LobbyCamera;
    public ProjectilePlayerElements ProjectilePlayerElements { get; private set; }
    #endregion

    /// <summary>
    /// Back key on non-iOS platforms: Repeat over First resubscribes after each key release.
    /// Presses are ignored while RequestWaitBackkey is positive or the blocker is up. A pushed
    /// handler takes priority over scene behavior. With none pushed, in World a press on any tab
    /// other than the first switches to Home, and a press on the first tab saves and opens the exit
    /// window; in Title it opens the exit window; in any other scene it does nothing.
    /// </summary>
    void main() // App 이 구동된 직후.
    {
        // iOS 이외의 기기에서 뒤로 가기 버튼 핸들링
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            Observable.Repeat(Observable.EveryUpdate().Where(x => Input.GetKeyUp(KeyCode.Escape)).First()).Subscribe(_ =>
            {
                if (RequestWaitBackkey > 0)
                    return;

                if (UI.Blocker.IsActive)
                    return;

                if (this.BackKeyExecute.Count == 0)
                {
                    if(CurrentScene == eScene.World || CurrentScene == eScene.Title)
                    {
                        if (CurrentScene == eScene.World)
                        {
                            var tabMenu = GameHost.Bind.Lobby.MainMenu;

                            if (tabMenu.IsSelectedTabIndex(0))
                            {
                                UserProperty.SaveData(true);
                                UI.ShowGameExitWindow(() => { });
                            }
                            else
                            {
                                // 로비에서 홈 담당 메뉴가 아니라해도, 일단 홈 담당 메뉴로 돌림.
                                tabMenu.RequestActiveTab(TabMenuRitual.Home);
                            }
                        }
                        else
                        {
                            UI.ShowGameExitWindow(() => { });
                        }
                    }
                }
                else
                {
                    // Pop removes the handler before invoking it, so each pushed action handles
                    // exactly one press, newest first.
                    BackKeyExecute.Pop()();
                }
            });
        }

        InitializeUserProperty();

        // The Page constructor registers the new page as CurrentPage, so the instance needs no
        // variable.
        new TitlePage(this);
    }


    /// <summary>
    /// Counts the reasons to ignore the back key; Awake adds one before boot begins.
    /// </summary>
    public int RequestWaitBackkey { get; set; }

    public System.Collections.Generic.Stack<Action> BackKeyExecute = new Stack<Action>();
    /// <summary>
    /// Starts as an empty delegate, so it can be invoked without a null check.
    /// </summary>
    public Action OnLobbyPageStarted = () => { };


    public Ending Ending { get; set; }

    public void StartEnding()
    {
        StartCoroutine(EndingStartProcess());
    }

    public void FinishEnding()
    {
        
        StartCoroutine(EndingFinishProcess());
    }


    /// <summary>
    /// Filled by EndingStartProcess and re-enabled by EndingFinishProcess, so FinishEnding needs
    /// StartEnding to have run first.
    /// </summary>
    UnityEngine.UI.GraphicRaycaster[] AllRaycasters;



    /// <summary>
    /// Fades a white curtain in at 0.2 alpha per unscaled second, about five seconds, using
    /// unscaled time because time scale changes around the ending. It then adds an ending pause,
    /// instantiates and initializes the Ending, switches off both cameras, the beasts and the
    /// battle view, waits one real second and plays the next scene.
    /// </summary>
    public IEnumerator EndingStartProcess()
    {
        Sound.Bgm.Pause(1.0f);

        Color color = new Color(1, 1, 1, 0);

        GameHost.Bind.Lobby.EndingCurtainWhite.color = color;
        GameHost.Bind.Lobby.EndingCurtainWhite.gameObject.SetActive(true);

        // 몬스터 버튼 터치 비활성화
        GameHost.LobbyRuler.RequestBeastTouchDisable();

        AllRaycasters = FindObjectsOfType<UnityEngine.UI.GraphicRaycaster>();
        for (int i = 0; i < AllRaycasters.Length; i++)
            AllRaycasters[i].enabled = false;

        float target = 0;
        while (target < 1)
        {
            yield return null;

            target += (Time.unscaledDeltaTime * 0.2f);
            color.a = target;
            GameHost.Bind.Lobby.EndingCurtainWhite.color = color;
        }

        Sound.Bgm.Pause(0.1f);

        RequestEndingPause();
        yield return null;

        GameObject _endingPrefab = UIElements.Ending.gameObject;
        GameObject insert = Instantiate(_endingPrefab);
        insert.transform.localScale = Vector3.one;

        Ending = insert.GetComponent<Ending>();

        yield return null;
        Ending.Initialize();
        yield return null;

        BattleCamera.enabled = false;
        LobbyCamera.enabled = false;
        GameHost.Bind.Lobby.EndingCurtainWhite.gameObject.SetActive(false);

        GameHost.Bind.Lobby.BeastParent.SetActive(false);

        GameHost.Bind.Battle.gameObject.SetActive(false);


        yield return new WaitForSecondsRealtime(1.0f);

        Ending.PlayNextScene();
    }


    /// <summary>
    /// Reverses EndingStartProcess: starts under an opaque black curtain, restores the cameras and
    /// beasts, destroys the Ending, fades the curtain out over about five unscaled seconds and
    /// resumes battle. RequestResumeGame releases the count that RequestEndingPause added.
    /// </summary>
    public IEnumerator EndingFinishProcess()
    {
        Color color = Color.black;
        
        GameHost.Bind.Lobby.EndingCurtainBlack.color = color;
        GameHost.Bind.Lobby.EndingCurtainBlack.gameObject.SetActive(true);
        GameHost.Bind.Lobby.BeastParent.SetActive(true);

        yield return null;
        LobbyCamera.enabled = true;

        Destroy(Ending.gameObject);
        Ending = null;
        yield return null;

        BattleCamera.enabled = true;

        float target = 1.0f;
        while (target > 0)
        {
            yield return null;

            target -= (Time.unscaledDeltaTime * 0.2f);
            color.a = target;
            GameHost.Bind.Lobby.EndingCurtainBlack.color = color;
        }
        yield return null;

        GameHost.Bind.Lobby.EndingCurtainBlack.gameObject.SetActive(false);

        RequestResumeGame();            
        GameHost.Bind.Battle.gameObject.SetActive(true);
        GameHost.Bind.Battle.CurtainFx.ForceClosing();
        GameHost.Bind.Battle.m_kUIEndingBonus.PlayEndingBonusUI();
        GameHost.StageChanger.CheckStageChange(eBattleStageState.Ending, 0f);
        yield return null;

        GameHost.LobbyRuler.RequestBeastTouchEnable();

        for (int i = 0; i < AllRaycasters.Length; i++)
            AllRaycasters[i].enabled = true;

        Sound.Bgm.Change("BGM", 1f, true);
    }

    #region 시간 관험
    
    /// <summary>
    /// Always UTC. LeaveTime is the span since the last save and becomes negative if the clock is
    /// earlier than that save.
    /// </summary>
    public DateTime CurrentTime { get { return DateTime.UtcNow; } }
    public TimeSpan LeaveTime { get { return CurrentTime - UserProperty.LastSavedTime; } }

    /// <summary>
    /// Runs both checks and ignores their results; either one can open a popup.
    /// </summary>
    public void CheckEnvironment()
    {
        CheckTime();
        CheckNetwork();
    }

    /// <summary>
    /// 시스템 시간 건강 검진.
    /// </summary>
    public bool CheckTime()
    {
        if (IsSafeTime() == false)
        {
            UIWindowInfo info = new UIWindowInfo()
            {
                Title = Lang.Word(90000001),
                Content = Lang.Word(90000002),
            };

            if (Application.platform == RuntimePlatform.Android)
            {
                info.LBttnText = Lang.Word(90000003);
                info.LBActive = true;
                info.LBttnAction = () => { Application.Quit(); };
            }
            else
            {
                info.LBActive = false;
            }

            info.RBActive = true;
            info.RBttnText = Lang.Word(90000004);
            info.RBttnAction = () => { TimeErrorCode = eErrorTime.Ignored; };

            UI.ShowPopupWindow(info);
            return false;
        }

        TimeErrorCode = eErrorTime.Passed;
        return true;
    }

    /// <summary>
    /// The retry callback blocks input, waits one second and calls this method again, so while the
    /// device stays offline each retry opens a new warning.
    /// </summary>
    public bool CheckNetwork()
    {
        return CheckNetwork(() =>
        {
            UI.CallBlocker(true);

            GameObject waitObj = new GameObject("Wait");
            waitObj.UpdateAsObservable().DelaySubscription(TimeSpan.FromSeconds(1.0f)).Subscribe(__ =>
            {
                UI.DismissBlocker();
                CheckNetwork();
                Destroy(waitObj);
            });
        });
    }

    /// <summary>
    /// Only NotReachable counts as a failure; carrier data or local network both pass.
    /// </summary>
    public bool CheckNetwork(Action onRetry)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowNetworkWarning(onRetry);
            return false;
        }

        return true;
    }

    /// <summary>
    /// The middle button runs onRetry; the right button and the back action both set TimeErrorCode
    /// to Ignored, the same field the time check uses.
    /// </summary>
    public void ShowNetworkWarning(Action onRetry)
    {
        UIWindowInfo info = new UIWindowInfo()
        {
            Title = Lang.Word(90000001),
            Content = Lang.Word(90000012),
        };

        info.LBActive = false;

        info.MBActive = true;
        info.MBttnText = Lang.Word(90000005);
        info.MBttnAction = () => { onRetry(); };

        info.RBActive = true;
        info.RBttnText = Lang.Word(90000004);
        info.RBttnAction = () => { TimeErrorCode = eErrorTime.Ignored; };

        info.BackAction = () => { TimeErrorCode = eErrorTime.Ignored; };

        info.WidthSize = 155;
        info.HeightSize = 100;

        UI.ShowPopupWindow(info);
    }

    public DateTime LastLootGoldTime { get; set; }

    public eErrorTime TimeErrorCode { get; set; }
    #endregion

    #region Pause/Resume
    /// <summary>
    /// Count of open pause requests; RequestPauseGame and RequestEndingPause add to it and
    /// RequestResumeGame subtracts from it.
    /// </summary>
    int requestPauseGame;

    /// <summary>
    /// The ending's 0.01 time scale is not below 0.01, but the ending also holds a request, so the
    /// game still reads as paused.
    /// </summary>
    public bool IsPaused { get { return requestPauseGame > 0 || Time.timeScale < 0.01f; } }

    public void RequestPauseGame()
    {
        ++requestPauseGame;
        // PauseApp changes time scale only when the count has just reached one, so nested requests
        // leave it unchanged.
        PauseApp();
    }

    public void RequestResumeGame()
    {
        --requestPauseGame;
        // ResumeApp acts only once every request is released, and it calls SetGameSpeedBuff
        // instead of setting Time.timeScale itself.
        ResumeApp();
    }

    /// <summary>
    /// Adds a request like RequestPauseGame, but always sets time scale to 0.01 regardless of the
    /// count.
    /// </summary>
    public void RequestEndingPause()
    {
        ++requestPauseGame;
        Time.timeScale = 0.01f;
    }

    void PauseApp()
    {
        if (requestPauseGame == 1)
            Time.timeScale = 0.0000000001f;
    }

    void ResumeApp()
    {
        if (requestPauseGame > 0)
            return;

        GameHost.GameDB.SetGameSpeedBuff(true);
    }


    /// <summary>
    /// 안전하게 타임을 받자. (무조건 마지막 세이브 타임보다 크다)
    /// </summary>
    /// <returns></returns>
    public bool IsSafeTime()
    {
        if (UserProperty.LastSavedTime <= CurrentTime)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion

    #region Current Scene

    /// <summary>
    /// Set to Initialize in Awake; the back-key handler and OnApplicationPause both branch on it.
    /// </summary>
    public eScene CurrentScene { get; set; }

    #endregion

    #region Current Page
    /// <summary>
    /// Its setter is private, and only the nested Page constructor assigns it.
    /// </summary>
    public Page CurrentPage { get; private set; }
    #endregion



    #endregion

    #region Localize
    public Localize Lang { get; private set; }

    Broadcaster<eLang>.MIC onChangeLang = new Broadcaster<eLang>.MIC();
    public Broadcaster<eLang> OnChangeLang { get { return onChangeLang.Broadcaster; } }

    /// <summary>
    /// Language names written in their own language, keyed by eLang.
    /// </summary>
    public Dictionary<eLang, string> LanguageWord = new Dictionary<eLang, string>()
    {
        {eLang.KR, "한국어" },
        {eLang.EN, "English" },
        {eLang.JP, "日本語" },
        {eLang.ZhHant, "繁體" },
        {eLang.DE, "Deutsch" },
        {eLang.FR, "Français" },
        {eLang.ZhHans, "简体" },
        {eLang.ES, "Español" },
        {eLang.RU, "Русский" },
        {eLang.PT, "Português" },
    };

    /// <summary>
    /// Because the language field is static, the new Localize also switches every existing Localize
    /// instance before listeners are notified.
    /// </summary>
    public void ChangeLanguage(eLang _lang)
    {
        Lang = new Localize(_lang);

        onChangeLang.Say(_lang);
    }
    #endregion
}
