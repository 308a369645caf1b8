/*
 * Plays the cuts in Cuts one after another, then hands control to App.Instance.FinishEnding.
 * Initialize hides every cut and applies screen scaling. Each PlayNextScene call advances the
 * index, hides the previous cut and starts StartCut, which runs the new cut's three stages in
 * order and then calls PlayNextScene again.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

public class Ending : MonoBehaviour
{
	public SetUIBoundsForNotch UIBound;

	public CanvasScaler CanvasScaler;
	public Camera Cam;
	public EndingCut[] Cuts;

	private int LastIndex;
	private EndingCut CurrentCut;
	/// <summary>
	/// Starts at -1 so the first PlayNextScene call shows Cuts[0].
	/// </summary>
	private int CurrentIndex = -1;

	public void Initialize()
	{
		// Set here, so if Initialize has not run, LastIndex stays 0 and the first PlayNextScene
		// call finishes the ending at once.
		LastIndex = Cuts.Length;

		var result = PhoneInfo.ScreenMatchValue;
		CanvasScaler.matchWidthOrHeight = result;
		UIBound.SetUISafeArea();

		for (var i = 0; i < Cuts.Length; i++)
		{
			Cuts[i].gameObject.SetActive(false);
		}
	}

	public void PlayNextScene()
	{
		CurrentIndex++;
		if (CurrentIndex == LastIndex)
		{
			this.FinishEnding();
			return;
		}
		
		if (CurrentCut != null)
			CurrentCut.gameObject.SetActive(false);

		CurrentCut = Cuts[CurrentIndex];
		StartCoroutine(StartCut());
	}

	public void FinishEnding()
	{
		App.Instance.FinishEnding();
	}

	private IEnumerator StartCut()
	{
		CurrentCut.gameObject.SetActive(true);
		yield return StartCoroutine(CurrentCut.PrepareScene());
		yield return StartCoroutine(CurrentCut.PlayScene());
		yield return StartCoroutine(CurrentCut.ClearScene());

		PlayNextScene();
	}
}
