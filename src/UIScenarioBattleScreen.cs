/*
 * Battle-screen step leading to LearnSlot. Film waits 0.5 s, plays the upper mask's Hide animation
 * and hides the floor overlay, waits 1 s more and hides the mask, then waits for one tap on Faker
 * and 0.2 s more. All waits use real time, so a zero timeScale does not stall it.
 */
using UnityEngine;
using System.Collections;

public class UIScenarioBattleScreen : UIScenarioLearn
{
    public UIScenarioBattleScreen()
    {
    }
    public override void Ready()
    {
        this.EpisodeTitle = eTutorial.BattleScreen;
        this.NextEpisode = eTutorial.LearnSlot;
        this.BeforBattleInit();
        // Clears listeners left on Faker by an earlier step before Film adds its own.
        this.Faker.onClick.RemoveAllListeners();
    }
    public override IEnumerator Film()
    {
        bool isTouched = false;
        Animator mask = this.Master.UpperScreenMask;
        yield return new WaitForSecondsRealtime(0.5f);
        mask.Play("Hide");
        this.Master.FloorTutorial.SetActive(false);
        yield return new WaitForSecondsRealtime(1f);
        mask.gameObject.SetActive(false);

        this.Faker.onClick.AddListener(() =>
        {
            this.Faker.enabled = false;
            isTouched = true;
            this.Faker.onClick.RemoveAllListeners();
        });
        this.Faker.enabled = true;
        while (isTouched == false) yield return null;
        yield return new WaitForSecondsRealtime(0.2f);
    }
}
