/*
 * Shows a help popup whose subject and body come from two string IDs. ShowWindow blocks beast
 * touch, registers a back-key handler and fades the window in, and it enables the two buttons only
 * after the fade finishes. Either button closes the window and pops the back-key entry. Closing
 * hides the object, plays sounds and, by default, re-enables beast touch.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;

public class UIHelpWindow : MonoBehaviour 
{
    public UIStringController Subject;
    public UIStringController Content;
    public Button Background;
    public Button Okay;

    /// <summary>
    /// Lets ShowWindow wire the click listeners lazily, and only once, so showing the window again
    /// adds no duplicate handlers.
    /// </summary>
    protected bool isInitialized = false;

    public void Initialize()
    {
        Background.onClick.AddListener(()=>
        {
            closeWindow();
            App.Instance.BackKeyExecute.Pop();
        });
        Okay.onClick.AddListener(()=>
        {
            closeWindow();
            App.Instance.BackKeyExecute.Pop();
        });
        Background.enabled = false;
        Okay.enabled = false;
        isInitialized = true;
    }

    public virtual void ShowWindow(int subjectID, int contentID, Action afterFadeIn)
    {
        if(!isInitialized) Initialize();
        GameHost.LobbyRuler.RequestBeastTouchDisable();

        Subject.ChangeStringID(subjectID);
        Content.ChangeStringID(contentID);

        // The back-key handler only closes the window, while each button path also pops this entry
        // itself.
        App.Instance.BackKeyExecute.Push(()=>{
            closeWindow();
        });
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_WindowOpen", 0.0f);
        App.Instance.UI.FadeInWindow(gameObject, 16.0f)
        .Subscribe(_=>{
            // afterFadeIn runs before the buttons become clickable.
            afterFadeIn();
            Background.enabled = true;
            Okay.enabled = true;
        });
    }    

    protected void closeWindow(bool beastTouch = true)
    {
        this.gameObject.SetActive(false);
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_MenuClick", 0.0f);
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_WindowClose", 0.0f);
        Background.enabled = false;
        Okay.enabled = false;

        if(beastTouch) GameHost.LobbyRuler.RequestBeastTouchEnable();
    }

    
}
