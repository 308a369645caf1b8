/*
 * Shows one support-fire cooldown as a slider. Initialize gives the fill its own material copy and
 * stores the finish callback, and StartCoolTime records the start in UserProperty and greys the
 * fill. A coroutine then polls the remaining rate each frame until the cooldown ends, restores the
 * look and calls the callback.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UISupportFireCoolTime : MonoBehaviour
{
#pragma warning disable 649 // Assigned in inspector
	public Image Fill;
#pragma warning restore 649

	private eCoolTime coolTimeType;
	private Slider slider;
	private System.Action onFinishCoolTime;

	void Awake()
	{
		slider = gameObject.GetComponent<Slider>();
	}

	public void Initialize(eCoolTime _coolTimeType, System.Action _onFinishCoolTime)
	{
		coolTimeType = _coolTimeType;
		onFinishCoolTime = _onFinishCoolTime;

		Fill.material = GameObject.Instantiate(GameHost.Bind.Battle.HUDMaterial);
		Fill.material.SetFloat("_Chroma", 0.5f);
		Fill.material.SetFloat("_Brightness", 0.5f);
	}

	public void StartCoolTime(bool initialize = false)
	{
		// When initialize is true, as in the restore after a load, false is passed here.
		UserProperty.SetStartCoolTime(coolTimeType, !initialize);

		Fill.material.SetFloat("_Chroma", 0.0f);
		Fill.material.SetFloat("_Brightness", 0.6f);

		StartCoroutine(updateCoolTime());
	}

	IEnumerator updateCoolTime()
	{
		while (UserProperty.IsUnderCoolTime(coolTimeType))
		{
			var currentRate = UserProperty.GetRemainCoolTimeRate(coolTimeType);
			slider.value = currentRate;
			yield return null;
		}

		slider.value = 1.0f;

		Fill.material.SetFloat("_Chroma", 0.5f);
		Fill.material.SetFloat("_Brightness", 0.5f);

		onFinishCoolTime();
	}
}
