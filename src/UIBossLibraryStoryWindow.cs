/*
 * Popup that shows a boss name and its story text. ShowWindow initializes once, disables beast
 * touch and the library camera, and pushes a close action onto the back-key stack. It then plays a
 * sound and fades the window in. The buttons accept clicks only after the fade completes. Closing
 * hides the window, plays sounds, and restores the camera and beast touch.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class UIBossLibraryStoryWindow : MonoBehaviour
{
    public UIStringController BossName;
    public UIStringController Content;

    public Button Background;
    public Button Okay;

    protected bool isInitialized = false;

    public void Initialize()
    {
        // A button click closes the window and pops the entry ShowWindow pushed. The back key
        // instead runs that pushed close action itself.
        Background.onClick.AddListener(()=> { closeWindow();  App.Instance.BackKeyExecute.Pop(); } );
        Okay.onClick.AddListener(()=> { closeWindow(); App.Instance.BackKeyExecute.Pop(); });
        // The buttons stay disabled until the fade-in finishes, so clicks during the fade are
        // ignored.
        Background.enabled = false;
        Okay.enabled = false;

        this.isInitialized = true;
    }

    public virtual void ShowWindow(int bossID, int contentID)
    {
        if(!isInitialized)Initialize();

        GameHost.LobbyRuler.RequestBeastTouchDisable();
        BossName.ChangeStringID(bossID);
        Content.ChangeStringID(contentID);
        App.Instance.BackKeyExecute.Push(() => { closeWindow(); });

        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_WindowOpen");
        // The library camera is turned off while the popup is open; closeWindow turns it back on.
        GameHost.Bind.Lobby.BossLibraryCamera.LibCamera.enabled = false;
        App.Instance.UI.FadeInWindow(gameObject,16).Subscribe(_=>
        {
            Background.enabled = true;
            Okay.enabled = true;
        });
    }

    protected void closeWindow(bool beastTouch = true)
    {
        gameObject.SetActive(false);
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_MenuClick");
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_WindowClose");        
        GameHost.Bind.Lobby.BossLibraryCamera.LibCamera.enabled = true;
        Background.enabled = false;
        Okay.enabled = false;
        
        if(beastTouch)
            GameHost.LobbyRuler.RequestBeastTouchEnable();
    }
}
