/*
 * Opens the equip help window. It initializes on first use, registers a back-key close, plays the
 * open sound and fades in. Only after the fade does it run the callback and enable Background and
 * Okay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class UIEquipHelpWindow : UIHelpWindow
{
	public override void ShowWindow(int subjectID, int contentID, Action afterFadeIn)
    {
        if (!isInitialized)
            Initialize();

        App.Instance.BackKeyExecute.Push(() => closeWindow(false));

        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_WindowOpen");
        
        App.Instance.UI.FadeInWindow(gameObject, 16, true).Subscribe(_ =>
        {
            afterFadeIn();
            Background.enabled = true;
            Okay.enabled = true;
        });
	}
}
