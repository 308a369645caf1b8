/*
 * Fades in from black with looping music, waits for a left click, records all stages as cleared
 * and saves, then fades back to black and holds for one second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EndingCut06 : EndingCut
{
	public Image FrontBlack;

	public override IEnumerator PrepareScene()
	{
		App.Sound.Bgm.Change("Ending_BGM_05", isloop: true);
		FrontBlack.gameObject.SetActive(true);
		FrontBlack.color = Color.black;

		yield return null;
	}

	public override IEnumerator PlayScene()
	{
		float alpha = FrontBlack.color.a;
		while(alpha > 0.0f)
		{
			alpha -= Time.unscaledDeltaTime * 0.5f;
			Color tempC = FrontBlack.color;
			tempC.a = alpha;
			FrontBlack.color = tempC;
			yield return null;
		}

		while(true)
		{	
			if(Input.GetMouseButtonDown(0))
			{
				// The clear flag is set and saved as soon as the click is seen, before the closing
				// fade starts.
				UserProperty.ClearAllStage = 1;
				UserProperty.SaveData(true);
				break;
			}
			yield return null;
		}

		// alpha picks up from where the fade-in stopped, at or just below zero.
		while(alpha < 1.0f)
		{
			alpha += Time.unscaledDeltaTime * 0.5f;
			Color tempC = FrontBlack.color;
			tempC.a = alpha;
			FrontBlack.color = tempC;
			yield return null;
		}
		
		yield return new WaitForSecondsRealtime(1.0f);
	}

	public override IEnumerator ClearScene()
	{
		yield return null;
	}
}
