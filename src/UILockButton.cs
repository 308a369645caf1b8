/*
 * reloadLock runs on Initialize and on each UILevelAccountWindow close, and locks while
 * AccountLevel < UnlockLevel (4 against 5 stays locked, 5 opens). The Action that Subscribe
 * returns starts as a no-op and is called before resubscribing and on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

// Covers a lobby button until the account reaches UnlockLevel.
public class UILockButton : MonoBehaviour
{
    public int UnlockLevel;
    public Button Target;
    public GameObject LockMask;

    private System.Action canceler = delegate { };

    public void Initialize()
    {
        reloadLock();

        canceler();
        canceler = UILevelAccountWindow.OnCloseWindow.Subscribe(reloadLock);
    }

    private void reloadLock()
    {
        bool isLocked = UserProperty.AccountLevel.Value < UnlockLevel;
        Target.enabled = !isLocked;
        LockMask.SetActive(isLocked);
    }

    private void OnDestroy()
    {
        canceler();
    }
}
