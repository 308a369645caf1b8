/*
 * Opens a window whose Okay button closes it. Listeners are cleared on both open and close, so
 * reopening adds just one handler. IsWindowOpen tracks whether the window is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBeastLockTutorialWindow : MonoBehaviour
{
    public Button Okay;
    public bool IsWindowOpen { get; private set; }

    public void ShowWindow()
    {
        this.IsWindowOpen = true;
        this.gameObject.SetActive(true);
        this.Okay.onClick.RemoveAllListeners();
        this.Okay.onClick.AddListener(this.CloseWindow);
    }
    void CloseWindow()
    {
        this.Okay.onClick.RemoveAllListeners();
        this.IsWindowOpen = false;
        this.gameObject.SetActive(false);
    }
}
