/*
 * Runs the summon tutorial episode, in which the player taps the beast creator three times. Ready
 * sets the episode, runs the pre-battle setup, clears Faker's handlers and places the creator.
 * Film circles the creator. Each Faker click sends RequestSummon with a drop position, and the
 * guide is shown again until three summons are made. After that, beast touch is disabled and the
 * guide is removed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIScenarioLearnCreate : UIScenarioLearn
{
	public override void Ready()
	{
		EpisodeTitle = eTutorial.LearnCreate;
		NextEpisode = eTutorial.LearnUnion;

		BeforBattleInit();

		Faker.onClick.RemoveAllListeners();

		SetCreatorPos();
	}

	public override IEnumerator Film()
	{
		yield return new WaitForSecondsRealtime(0.2f);

		var ruler = GameHost.LobbyRuler;
		var creator = Master.BeastCreator;
		var creatorPos = creator.transform.position;
		creatorPos.y -= 0.5f;
		Circle.transform.position = creatorPos;

		int repeatCount = 0;
		float spawnSpaceX = 6f;
		Faker.onClick.AddListener(delegate
		{
			Faker.enabled = false;
			Arrow.gameObject.SetActive(false);

			// The height is 8 to 11 units above the circle, and the x position spreads by tap
			// count: tap 0 gives -6, tap 1 gives 0, and tap 2 gives 6.
			float dy = creatorPos.y + 8 + Random.value * 3;
			var dx = -spawnSpaceX + (repeatCount * spawnSpaceX);

			// SendMessage calls a method named RequestSummon on components of the creator's
			// GameObject.
			creator.SendMessage("RequestSummon", new Vector2(dx, dy));
			repeatCount += 1;
		});

		int previousRepeatCount = 0;
		yield return AppearGuide();
		// The guide is shown again only after the first and second taps, and the third tap ends
		// the loop.
		while (repeatCount < 3)
		{
			if (previousRepeatCount < repeatCount)
			{
				previousRepeatCount = repeatCount;
				if (repeatCount < 3)
				{
					yield return AppearGuide();
				}
			}
			yield return null;
		}
		Faker.enabled = false;
		ruler.RequestBeastTouchDisable();
		Circle.gameObject.SetActive(false);
		Arrow.gameObject.SetActive(false);
		Faker.onClick.RemoveAllListeners();

		yield return new WaitForSecondsRealtime(0.7f);
	}

	IEnumerator AppearGuide()
	{
		Button creator = Master.BeastCreator;
		var creatorSize = creator.GetComponent<RectTransform>().sizeDelta;
		// Sizes the circle at 1.2 times the creator's rect so it rings the button.
		Circle.sizeDelta = creatorSize * 1.2f;
		yield return FadeInTarget(CircleImg);

		App.Instance.Sound.Fx.Play(eSFXType.UI, "Tutorial_ShowGuideArrow");
		var guidePos = Circle.transform.position;
		guidePos.y += 1.5f;
		Arrow.position = guidePos;
		Arrow.gameObject.SetActive(true);
		Faker.enabled = true;
	}
}
