/*
 * Plays the boss-clear fireworks and tells subscribers when they end. StartClearFireWork pauses
 * the music, plays the clear sounds, shows the sky firework and registers the caller's callback
 * for one notification. After that, each Update lights every land firework that the rightmost
 * beast has reached or passed in x. Once all are lit, it stops polling and raises the finish
 * notification. OnDisable turns everything off and clears the lit flags, so a later run starts
 * fresh.
 */
using System;
using MIC = Broadcaster.MIC;
using UnityEngine;

public class BossClearFXHandler : MonoBehaviour
{
    public GameObject SkyFireWork;
    public GameObject[] LandFireWorks;

    /// <summary>
    /// One flag per entry of LandFireWorks, at the same index. It is sized in Awake, so
    /// LandFireWorks must be assigned before then.
    /// </summary>
    private bool[] landFireWorkActive;
    private bool isStartFireWorkFX;

    private BattleBeastFinder beastFinder;

    private MIC onBossClearFXFinishMic = new MIC();

    public Broadcaster OnBossClearFXFinishBroadcater
    {
        get { return onBossClearFXFinishMic.Broadcaster; }
    }

    /// <summary>
    /// True only when every flag is set. With an empty LandFireWorks array it stays false, so no
    /// finish notification is raised.
    /// </summary>
    private bool isFinishLandFireWork
    {
        get
        {
            var result = false;
            for (int i = 0; i < landFireWorkActive.Length; i++)
            {
                var land = landFireWorkActive[i];
                if (!land)
                {
                    result = false;
                    break;
                }

                result = true;
            }

            return result;
        }
    }

    private void Awake()
    {
        this.landFireWorkActive = new bool[LandFireWorks.Length];
        this.beastFinder = GameHost.BattleBeastGenerator.Finder;
    }

    public void StartClearFireWork(Action stageChange)
    {
        App.Instance.Sound.Bgm.Pause(1);
        GameHost.PlaySFX(eSFX_Priority.Normal, "Battle_Boss_Clear");
        GameHost.PlaySFX(eSFX_Priority.Normal, "Battle_Firework_sky");

        // The callback runs when Update raises the finish notification.
        this.OnBossClearFXFinishBroadcater.SubscribeOnce(stageChange);

        this.isStartFireWorkFX = true;
        this.SkyFireWork.SetActive(true);
    }

    private void Update()
    {
        if (!this.isStartFireWorkFX)
            return;

        // find most right side beast position
        var beast = this.beastFinder.FindMostRightSideBeast;
        Vector3 beastPos = beast.transform.position;
        for (int i = 0; i < this.LandFireWorks.Length; i++)
        {
            if (this.landFireWorkActive[i])
                continue;

            var pos = this.LandFireWorks[i].transform.position;
            // A firework lights once the beast's x reaches its own; e.g. a beast at x 12 lights
            // fireworks at x 10 and 12 but not 14.
            if (beastPos.x >= pos.x)
            {
                this.LandFireWorks[i].SetActive(true);
                this.landFireWorkActive[i] = true;

                // Sound names use the 1-based index, so index 0 maps to suffix 01.
                string sfx = "Battle_Firework_land_0" + (i + 1);
                GameHost.PlaySFX(eSFX_Priority.Normal, sfx);
            }
        }

        if (this.isFinishLandFireWork)
        {
            this.isStartFireWorkFX = false;
            this.onBossClearFXFinishMic.Say();
        }
    }

    private void OnDisable()
    {
        this.isStartFireWorkFX = false;

        this.SkyFireWork.SetActive(false);
        for (int i = 0; i < this.LandFireWorks.Length; i++)
        {
            this.landFireWorkActive[i] = false;
            this.LandFireWorks[i].SetActive(false);
        }
    }

}
