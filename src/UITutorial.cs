/*
 * Hosts the tutorial. Initialize maps each eTutorial step to a scenario object and starts the one
 * saved in UserProperty.Tutorial. StartScenario runs that scenario's Ready at once. PlayScenario
 * then waits a frame, runs its Film coroutine and reports completion. If the scenario's successor
 * is LastEpisode, the tutorial is marked done and destroyed; otherwise the scenario's PlayNext
 * takes over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UITButton = UnityEngine.UI.Button;
using UIImg = UnityEngine.UI.Image;

public class UITutorial : MonoBehaviour
{
    public Dictionary<eTutorial, UIScenario> ScenarioBook;
    public UnityEngine.UI.GraphicRaycaster[] TouchPads;
    public ParticleSystem ArrowMove;
    public Transform Arrow;
    public Transform ArrowHold;
    public RectTransform Circle;
    public UnityEngine.UI.Image CircleImg;
    public UITButton Faker;
    public Animator UpperScreenMask;

    public GameObject FloorTutorial;
    public Animator IntroAni;
    public UITutorialLockGauge LockGauge;
    public UIBeastLockTutorialWindow LockDescriptWindow;

    [Space(10f)]
    public UITButton BeastCreator;
    public UIScenario Scenario { get; set; }
    public bool FlagInitBeforeBattle { get; set; }
    public bool FlagInitBeforeMainMenu { get; set; }
    public bool FlagInitBeforeLevelUp { get; set; }
    public bool FlagInitReturnToLobby { get; set; }
    public void Initialize()
    {
        UITutorial self = this;

        Dictionary<eTutorial, UIScenario> book = new Dictionary<eTutorial, UIScenario>();
        book.Add(eTutorial.Intro, new UIScenarioIntro());
        book.Add(eTutorial.LearnCreate, new UIScenarioLearnCreate());
        book.Add(eTutorial.LearnUnion, new UIScenarioLearnUnion());
        book.Add(eTutorial.BattleScreen, new UIScenarioBattleScreen());
        book.Add(eTutorial.LearnSlot, new UIScenarioLearnSlot());
        book.Add(eTutorial.MainMenu, new UIScenarioMainMenu());
        book.Add(eTutorial.LearnBeastLevelUp, new UIScenarioLearnBeastLevelUp());
        book.Add(eTutorial.ReturnToLobby, new UIScenarioReturnToLobby());
        self.ScenarioBook = book;
        // The saved value must match one of the eight keys above, because the dictionary lookup in
        // StartScenario throws on a missing key.
        eTutorial step = (eTutorial)UserProperty.Tutorial;
        self.StartScenario(step);
    }
    public void DestroyTutorial()
    {
        UnityEngine.Object.Destroy(this.UpperScreenMask.gameObject);
        UnityEngine.Object.Destroy(this.gameObject);
    }
    public void StartScenario(eTutorial step)
    {
        // Ready runs synchronously, so its setup is in place before Film starts a frame later.
        this.Scenario = this.ScenarioBook[step];
        this.Scenario.Ready();
        this.StartCoroutine(this.PlayScenario());
    }
    IEnumerator PlayScenario()
    {
        yield return null;
        yield return this.Scenario.Film();
        App.Instance.Analytics.SendTutorialCompleteEvent(this.Scenario.EpisodeTitle);
        // LastEpisode has no entry in ScenarioBook; reaching it ends the tutorial instead of
        // looking up another scenario.
        if (this.Scenario.NextEpisode != eTutorial.LastEpisode)
        {
            this.Scenario.PlayNext(this.Scenario.NextEpisode);
        }
        else
        {
            App.Instance.Analytics.SendAccountLevelEvent(1);
            // Stores 2000 as the step value once the final episode is done.
            UserProperty.Tutorial = 2000;
            App.Instance.RequestWaitBackkey = 0;
            this.DestroyTutorial();
        }
        yield break;
    }
}
