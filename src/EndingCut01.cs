/*
 * Fades a white overlay out, flickers through three DeathLord images, then fades the overlay back
 * to full white. It uses unscaled time and realtime waits, so Time.timeScale has no effect on it.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

public class EndingCut01 : EndingCut
{
	public Image EndingWhite;
	public Image White;
	public Image DeathLord01;
	public Image DeathLord02;
	public Image DeathLord03;

	public override IEnumerator PrepareScene()
	{
		White.color = Color.white;
		yield return null;
		White.gameObject.SetActive(true);
		DeathLord01.gameObject.SetActive(true);
		DeathLord02.gameObject.SetActive(false);
		DeathLord03.gameObject.SetActive(false);
		yield return null;
	}

	public override IEnumerator PlayScene()
	{
		App.Sound.Fx.Play(eSFXType.UI, "Ending_01_BossDead");
		EndingWhite.gameObject.SetActive(false);

		var alpha = White.color.a;
		var isOn = false;
		{
			while (alpha > 0f)
			{
				// At 2.5 per second, an alpha of 1 reaches 0 in about 0.4 seconds.
				alpha -= Time.unscaledDeltaTime * 2.5f;
				var tempColor = White.color;
				tempColor.a = alpha;
				White.color = tempColor;

				yield return null;
			}
			// The last step can go below zero, so alpha is clamped to exactly 0.
			alpha = 0f;
			var tempColor2 = White.color;
			tempColor2.a = alpha;
			White.color = tempColor2;
			White.gameObject.SetActive(false);
		}

		{
			var count = 0;
			isOn = false;
			// Eleven toggles at 0.1 s take about 1.1 s. An odd count leaves isOn true, so the
			// block ends with DeathLord02 shown.
			while (count < 11)
			{
				isOn = !isOn;
				if (isOn)
				{
					DeathLord01.gameObject.SetActive(false);
					DeathLord02.gameObject.SetActive(true);
				}
				else
				{
					DeathLord01.gameObject.SetActive(true);
					DeathLord02.gameObject.SetActive(false);
				}

				count++;
				yield return new WaitForSecondsRealtime(.1f);
			}
		}

		{
			isOn = false;
			var count = 0;
			// This also runs eleven toggles, so it ends with DeathLord03 shown and DeathLord02
			// hidden.
			while (count < 11)
			{
				isOn = !isOn;
				if (isOn)
				{
					DeathLord02.gameObject.SetActive(false);
					DeathLord03.gameObject.SetActive(true);
				}
				else
				{
					DeathLord02.gameObject.SetActive(true);
					DeathLord03.gameObject.SetActive(false);
				}
				count++;

				yield return new WaitForSecondsRealtime(.1f);
			}
		}

		{ 
			alpha = White.color.a;
			White.gameObject.SetActive(true);
			var count = 0;
			// Each of the 20 steps adds only one frame's delta times 1.5, so alpha rises only a
			// little from 0. isOn carries over as true, so the first toggle hides DeathLord03.
			while (count < 20)
			{
				alpha += Time.unscaledDeltaTime * 1.5f;
				var tempColor = White.color;
				tempColor.a = alpha;
				White.color = tempColor;

				isOn = !isOn;
				if (isOn)
				{
					DeathLord03.gameObject.SetActive(true);
				}
				else
				{
					DeathLord03.gameObject.SetActive(false);
				}
				
				count++;
				yield return new WaitForSecondsRealtime(.1f);
			}
		}
	}

	public override IEnumerator ClearScene()
	{
		var alpha = White.color.a;
		White.gameObject.SetActive(true);

		// Starts from the alpha PlayScene left and rises at 0.6 per second until it reaches 1,
		// then holds for one second.
		while (alpha < 1f)
		{
			alpha += Time.unscaledDeltaTime * .6f;
			var tempColor = White.color;
			tempColor.a = alpha;
			White.color = tempColor;
			yield return null;
		}
		yield return new WaitForSecondsRealtime(1f);
	}
}
