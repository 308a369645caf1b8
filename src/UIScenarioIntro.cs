/*
 * Intro step leading to LearnCreate. Film shows and plays the intro animation, and after 1 s of
 * real time adds a tap listener to Faker and enables it. It then waits for the tap, hides the
 * intro and waits 0.2 s before ending.
 */
using UnityEngine;
using System.Collections;
using UITButton = UnityEngine.UI.Button;

public class UIScenarioIntro : UIScenario
{
    public UIScenarioIntro()
    {
    }
    public override void Ready()
    {
        this.EpisodeTitle = eTutorial.Intro;
        this.NextEpisode = eTutorial.LearnCreate;
        this.BeforBattleInit();
        this.Master.Faker.onClick.RemoveAllListeners();
    }
    public override IEnumerator Film()
    {
        bool isTouched = false;
        Animator intro = this.Master.IntroAni;
        UITButton faker = this.Master.Faker;
        intro.gameObject.SetActive(true);
        intro.Play("Intro");
        yield return new WaitForSecondsRealtime(1f);

        faker.onClick.AddListener(() =>
        {
            // Disabling Faker and clearing its listeners inside the handler lets only the first
            // tap count.
            faker.enabled = false;
            isTouched = true;
            faker.onClick.RemoveAllListeners();
        });
        faker.enabled = true;
        while (isTouched == false) yield return null;
        intro.gameObject.SetActive(false);
        yield return new WaitForSecondsRealtime(0.2f);
    }
}
