/*
 * Runs a buff's remaining-time bar as a coroutine that fills the slider by frame time until the
 * duration passes, then calls OnComplete. Stopping clears the callback and halts the coroutine.
 */
using System.Collections;
using UnityEngine;

public class UIBuffRemainTime : UIBuffRemain
{
	private float elapsedTime;
	private float duration;

	public override void StartBuffRemainCount(float _duration)
	{
		duration = _duration;
		isActive = true;
		StartCoroutine(startRemainTime());
	}

	IEnumerator startRemainTime()
	{
		while (elapsedTime < duration)
		{
			elapsedTime += Time.deltaTime;

			float elapsedRate = elapsedTime / duration;
			slider.value = elapsedRate;
			yield return null;
		}

		elapsedTime = 0.0f;
		isActive = false;

		OnComplete();
	}

	public override void StopBuffRemainCount()
	{
		elapsedTime = 0;
		isActive = false;
		duration = 0;
		OnComplete = () => { };

		StopAllCoroutines();
	}
}
