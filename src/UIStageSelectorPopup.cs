/*
 * Builds the time-attack popups and splash messages from localized word IDs, filling stage ranges
 * and records into the format strings. The two popup methods fill a UIWindowInfo and hand it to
 * the UI; the splash methods pass text only.
 */
using System;
using UnityEngine;

public class UIStageSelectorPopup
{
	/// <summary>
	/// Only the right button is shown, and its action is empty.
	/// </summary>
	public void ShowPopupRecordHelp(long minStage, long maxStage)
    {
        var windowInfo = new UIWindowInfo();
        windowInfo.Title = App.Instance.Lang.Word(91000000);
        windowInfo.Content = string.Format(App.Instance.Lang.Word(91000001), minStage, maxStage);
        windowInfo.UseMargin = false;
        windowInfo.LBActive = false;
        windowInfo.MBActive = false;
        windowInfo.RBActive = true;
        windowInfo.RBttnText = App.Instance.Lang.Word(13);
        windowInfo.RBttnAction = () => {};
        windowInfo.WidthSize = 165;
        windowInfo.HeightSize = 135;

        // Back behaves like the right button, which does nothing.
        windowInfo.BackAction = () => {
            windowInfo.RBttnAction();
        };

        App.Instance.UI.ShowPopupWindow(windowInfo);
    }

    public void ShowPopupStageMove(Action moveStage, long minStage, long maxStage)
	{
		var windowInfo = new UIWindowInfo();
		windowInfo.Title = App.Instance.Lang.Word(91000010);
		windowInfo.Content = string.Format(App.Instance.Lang.Word(91000011), minStage, maxStage);
		windowInfo.UseMargin = false;
		windowInfo.LBActive = false;
		windowInfo.MBActive = true;
		windowInfo.MBttnText = App.Instance.Lang.Word(13);
		// The middle button's action is empty, so only the right button runs moveStage.
		windowInfo.MBttnAction = () => { };
		windowInfo.RBActive = true;
		windowInfo.RBttnText = App.Instance.Lang.Word(91000012);
		windowInfo.RBttnAction = () => {
			moveStage();
		};
		windowInfo.WidthSize = 165;
		windowInfo.HeightSize = 150;

		// Back runs the empty middle action, so backing out never moves the stage.
		windowInfo.BackAction = () => {
			windowInfo.MBttnAction();
		};

		App.Instance.UI.ShowPopupWindow(windowInfo);
	}

    public void ShowSplashOnStartRecord(long minStage, long maxStage)
    {
        string popupContent = string.Format(App.Instance.Lang.Word(91000020), minStage, maxStage);
        App.Instance.UI.ShowSplash(popupContent);
    }
    public void ShowSplashOnBreakRecord()
    {
        string popupContent = App.Instance.Lang.Word(91000021);
        App.Instance.UI.ShowSplash(popupContent);
    }
    public void ShowSplashOnFinishRecord(long minStage, long maxStage, double recordMin)
    {
        // Formats to two decimals, e.g. 7.5 becomes "7.50"; that text fills word 90000013, and the
        // result fills word 91000022.
        string recordFormat = string.Format("{0:0.00}", recordMin);
        string resultString = string.Format(App.Instance.Lang.Word(90000013), recordFormat);
        string popupContent = string.Format(App.Instance.Lang.Word(91000022), minStage, maxStage, resultString);

        App.Instance.UI.ShowSplash(popupContent);
    }
}
