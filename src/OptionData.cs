/// <summary>
/// Plain holder of audio, frame and device option values.
/// </summary>
public class OptionData
{
	public int BGM;
	public int SFX;
	public int Frame;
	public bool PreventSleep;
	public bool DidRating;
	public bool PushNotice;
	public bool AllowHaptic;
}
