/*
 * Base for tutorial steps that point at a widget: it offers shortcuts to the master's Faker,
 * circle and arrow objects, and a coroutine that fades an image in.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public abstract class UIScenarioLearn : UIScenario
{
	const float FadeInTime = 0.25f;

	protected Button Faker { get { return Master.Faker; } }
	protected RectTransform Circle { get { return Master.Circle; } }
	protected Image CircleImg { get { return Master.CircleImg; } }
	protected Transform Arrow { get { return Master.Arrow; } }
	protected ParticleSystem ArrowMove { get { return Master.ArrowMove; } }
	protected Transform ArrowMoveT { get { return Master.ArrowMove.transform; } }

	/// <summary>
	/// Starts at alpha 0 with Circle and the target shown, then after each frame sets alpha to
	/// elapsed / 0.25 in unscaled seconds. After 0.1 s the alpha is 0.4, and the last step is
	/// capped at 1.
	/// </summary>
	protected IEnumerator FadeInTarget(Image target)
	{
		var color = target.color;
		color.a = 0f;
		target.color = color;
		Circle.gameObject.SetActive(true);
		target.gameObject.SetActive(true);

		float elapsed = 0f;
		while (elapsed < FadeInTime)
		{
			yield return null;
			elapsed += Time.unscaledDeltaTime;
			color.a = Mathf.Min(elapsed / FadeInTime, 1f);
			target.color = color;
		}
	}
}
