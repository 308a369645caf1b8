/// <summary>
/// Counts buff duration in stage changes, not seconds: Start sets the target count, each
/// stage-change notice moves the slider one step, and reaching the target deactivates it and calls
/// OnComplete.
/// </summary>
public class UIBuffRemainStage : UIBuffRemain
{
	private int curCount;
	private int durationStageCount;

	public override void StartBuffRemainCount(float duration)
	{
		durationStageCount = (int)duration;
		curCount = 0;
		isActive = true;
		slider.value = 0.0f;
	}
	public override void StopBuffRemainCount()
	{
		curCount = 0;
		durationStageCount = 0;
		isActive = false;
	}

	public override void ListenToStageChangeEvent()
	{
		if (!isActive)
			return;

		curCount++;
		float rate = (float)curCount / (float)durationStageCount;
		slider.value = rate;

		if (curCount >= durationStageCount)
		{
			isActive = false;
			OnComplete();
		}
	}
}
