/*
 * Runs the beast level-up tutorial episode. Ready sets this episode and the one after it, runs the
 * pre-level-up setup and clears Faker's click handlers. Film then works in two steps. First, if
 * main-menu tab 2 is not already selected, it circles that tab's button and lets one Faker click
 * select it. Second, it disables item 1000010's level-up button, circles the cost gauge of item
 * 1000020, and forwards each Faker click to that item's level-up button until two presses are
 * made.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIScenarioLearnBeastLevelUp : UIScenarioLearn
{
	public override void Ready()
	{
		EpisodeTitle = eTutorial.LearnBeastLevelUp;
		NextEpisode = eTutorial.ReturnToLobby;

		BeforLevelUpInit();

		// Clearing the handlers here means only the handlers that Film adds later respond to Faker
		// clicks.
		Faker.onClick.RemoveAllListeners();
	}

	public override IEnumerator Film()
	{
		int spiritID = 1000020;

		// Step1
		yield return new WaitForSecondsRealtime(0.25f);
		int index = 2;
		var mainMenu = GameHost.Bind.Lobby.MainMenu;
		// If the tab is already selected, the guide is skipped and the wait loop below exits at
		// once.
		if (!mainMenu.IsSelectedTabIndex(index))
		{
			var pos = mainMenu.GetButtonIndex(index).transform.position;
			Circle.position = pos;

			yield return AppearMainMenuGuide();

			// The handler disables Faker and removes itself, so the tab is requested only once.
			Faker.onClick.AddListener(delegate
			{
				Faker.enabled = false;
				mainMenu.RequestActiveTab(index);
				Circle.gameObject.SetActive(false);
				Arrow.gameObject.SetActive(false);
				Faker.onClick.RemoveAllListeners();
			});
		}
		// Polls the tab state each frame, which covers both the guided path and the skipped one.
		while (!mainMenu.IsSelectedTabIndex(index))
		{
			yield return null;
		}
		yield return null;

		// Step2

		yield return new WaitForSecondsRealtime(0.33f);

		// lv up button
		var nameLvBtn = GameHost.LobbyRuler.LevelBeast.ItemDic[1000010].LevelUp;
		nameLvBtn.enabled = false;

		// target button
		int repeatCount = 0;
		var lvUpButton = GameHost.LobbyRuler.LevelBeast.ItemDic[spiritID].LevelUp;
		var pos2 = GameHost.LobbyRuler.LevelBeast.ItemDic[spiritID].CostGauge.transform.position;
		Circle.position = pos2;

		// Faker stays disabled after a click until AppearLvButtonGuide enables it again, so a
		// second press cannot land during the fade-in.
		Faker.onClick.AddListener(delegate
		{
			Faker.enabled = false;
			lvUpButton.onClick.Invoke();
			Circle.gameObject.SetActive(false);
			Arrow.gameObject.SetActive(false);
			repeatCount++;
		});

		int previousRepeatCount = 0;
		yield return AppearLvButtonGuide();
		// After the first click, repeatCount is 1 and previousRepeatCount is 0, so the guide is
		// shown again. After the second click, repeatCount is 2, so the loop ends without showing
		// it again.
		while (repeatCount < 2)
		{
			// Disabled again every frame, so the button stays off for the whole step even if it is
			// enabled elsewhere.
			nameLvBtn.enabled = false;
			if (previousRepeatCount < repeatCount)
			{
				previousRepeatCount = repeatCount;
				if (repeatCount < 2)
				{
					yield return AppearLvButtonGuide();
				}
			}
			yield return null;
		}
		Circle.gameObject.SetActive(false);
		Arrow.gameObject.SetActive(false);
		Faker.onClick.RemoveAllListeners();

		yield return new WaitForSecondsRealtime(0.2f);
	}

	/// <summary>
	/// Fades in a 40-unit circle, then places the arrow 1 unit above it. Faker is enabled only
	/// after that, so a click cannot land mid-fade.
	/// </summary>
	IEnumerator AppearMainMenuGuide()
	{
		Circle.sizeDelta = Vector2.one * 40;
		yield return FadeInTarget(CircleImg);

		App.Instance.Sound.Fx.Play(eSFXType.UI, "Tutorial_ShowGuideArrow");
		var guidePos = Circle.transform.position;
		guidePos.y += 1f;
		Arrow.position = guidePos;
		Arrow.gameObject.SetActive(true);
		Faker.enabled = true;
	}

	/// <summary>
	/// Works the same as AppearMainMenuGuide, and the guide is shown again for each required press.
	/// </summary>
	IEnumerator AppearLvButtonGuide()
	{
		Circle.sizeDelta = Vector2.one * 40;
		yield return FadeInTarget(CircleImg);

		App.Instance.Sound.Fx.Play(eSFXType.UI, "Tutorial_ShowGuideArrow");
		var guidePos = Circle.transform.position;
		guidePos.y += 1f;
		Arrow.position = guidePos;
		Arrow.gameObject.SetActive(true);
		Faker.enabled = true;
	}
}
