/*
 * Plays an ending cut in which a piece of junk shakes and then an arm rises to hit it.
 * PrepareScene hides the black cover and both impact images. PlayScene shakes the junk, drives the
 * arm up to the target, then shows the two impacts a moment apart. ClearScene fades the cover to
 * black. All motion uses unscaled time or realtime waits.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EndingCut05 : EndingCut
{
	public Image FrontBlack;
	public Image Impact01;
	public Image Impact02;

	public Transform JunkT;
	public Transform TargetT;
	public Transform RobotArmT;

	public override IEnumerator PrepareScene()
	{
		FrontBlack.gameObject.SetActive(false);
		Impact01.gameObject.SetActive(false);
		Impact02.gameObject.SetActive(false);
		// Alpha starts at zero so the fade in ClearScene begins from fully transparent.
		FrontBlack.color = new Color(0, 0, 0, 0);

		yield return null;
	}

	public override IEnumerator PlayScene()
	{
		App.Sound.Fx.Play(eSFXType.UI, "Ending_08_RobotPunch");
		bool flag = false;
		float originPos = JunkT.position.y;
		float bouncePos = originPos + 0.007f;

		int bounceCount = 0;
		// Sixteen half-steps take turns raising the junk 0.007 above its start and lowering it
		// back, with a 0.03 second pause before each, which gives eight small shakes.
		while(bounceCount < 16)
		{
			yield return new WaitForSecondsRealtime(0.03f);
			flag = (flag == false);
			if(flag)
			{
				float otherPos = JunkT.position.y;
				while(otherPos < bouncePos)
				{
					otherPos += Time.unscaledDeltaTime * 20.0f;
					Vector3 tempV = JunkT.position;
					tempV.y = otherPos;
					JunkT.position = tempV;
					yield return null;
				}
			}
			else
			{
				float copyY = JunkT.position.y;
				while(copyY > originPos)
				{
					copyY -= Time.unscaledDeltaTime * 20.0f;
					Vector3 tempV = JunkT.position;
					tempV.y = copyY;
					JunkT.position = tempV;
					yield return null;
				}
			}
			bounceCount++;
		}
		Vector3 v = JunkT.position;
		v.y = originPos;
		JunkT.position = v;

		float maxY = TargetT.position.y;
		float y = RobotArmT.position.y;
		while(y < maxY)
		{
			y += Time.unscaledDeltaTime * 250.0f;
			// The arm is placed at Vector2.up times y, so its x and z become zero.
			RobotArmT.position = Vector2.up * y;
			yield return null;
		}

		Impact01.gameObject.SetActive(true);
		yield return new WaitForSecondsRealtime(0.05f);
		Impact02.gameObject.SetActive(true);
		yield return new WaitForSecondsRealtime(2.0f);
	}

	public override IEnumerator ClearScene()
	{
		FrontBlack.gameObject.SetActive(true);
		float alpha = FrontBlack.color.a;
		// At 0.5 alpha per second the fade takes about two seconds.
		while(alpha < 1.0f)
		{
			alpha += Time.unscaledDeltaTime * 0.5f;
			Color tempC = FrontBlack.color;
			tempC.a = alpha;
			FrontBlack.color = tempC;
			yield return null;
		}
	}
}
