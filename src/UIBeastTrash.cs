/*
 * Handles the lobby trash can that deletes a beast when the player drags it in. While a beast is
 * held, pointer enter enlarges the can and shows hover FX, and pointer exit shrinks it again.
 * RequestDeleteBeast parks the beast, forces its lock on, disables beast touches and asks for
 * confirmation. A beast that was already locked needs a second confirmation. Cancel restores the
 * lock flag and drops the beast back into the lobby. Confirm removes the beast and plays the
 * delete FX. Both paths shrink the can, turn the hover FX off, re-enable touches and clear
 * requested.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// 비스트 삭제 트레시 캔 컨트롤
/// </summary>
public class UIBeastTrash : UIEventTrigger
{
    public Transform BeastParent;
    public RectTransform TrashRect;
    public FXDeactiveSelf DeleteFXObj;
    
    /// <summary>
    /// This is true from RequestDeleteBeast until the player cancels or confirms. While it is set,
    /// pointer exit leaves the can enlarged and the hover FX on.
    /// </summary>
    private bool requested;

    public bool IsTouchEnter
    {
        get => IsOverSlot;
    }

    private void Awake()
    {
        TouchOverFXObj.SetActive(false);
        DeleteFXObj.gameObject.SetActive(false);
    }

    public override void OnPointerEnterDelegate(UnityEngine.EventSystems.PointerEventData data)
    {
        // Touches that do not carry a beast are ignored, so the can only reacts while a beast is
        // being dragged.
        if (!GameHost.LobbyRuler.IsOnClickBeast) return;

        // Every size change stops the running coroutine first, so growing and shrinking never
        // fight over sizeDelta.
        StopAllCoroutines();
        StartCoroutine(ExtendSlot());

        IsOverSlot = true;
        TouchOverFXObj.SetActive(true);
    }

    public override void OnPointerExitDelegate(UnityEngine.EventSystems.PointerEventData data)
    {
        IsOverSlot = false;

        if (!requested)
        {
            TouchOverFXObj.SetActive(false);

            StopAllCoroutines();
            StartCoroutine(RestoreSlot());
        }
    }

    public void RequestDeleteBeast(BeastSpirit target)
    {
        requested = true;

        // The original lock state is kept so that cancel can restore it, and it also picks the
        // second popup. The lock is forced on while the popups are open.
        var prevLocked = target.SelfData.IsLock;
        target.SelfData.IsLock = true;
        target.transform.position = BeastParent.position; ;

        GameHost.LobbyRuler.RequestBeastTouchDisable();

        ShowPopupDelBeast(target, prevLocked);
    }

    private IEnumerator ExtendSlot()
    {
        var right = new Vector2(68f, 68f);
        var curSize = TrashRect.sizeDelta;
        float dist = (right - curSize).magnitude;

        // The size is eased toward 68x68 using unscaled time, so the animation still runs while
        // the game is paused. At 60 fps the factor is 0.25. Starting from 33x33, the gap of about
        // 49.5 becomes about 37.1 after one frame. The loop stops within 0.02 and then snaps to
        // the exact size.
        while (dist > 2f / 100f)
        {
            curSize = Vector2.Lerp(curSize, right, Time.unscaledDeltaTime * 15f);

            TrashRect.sizeDelta = curSize;

            dist = (right - curSize).magnitude;
            yield return null;
        }

        TrashRect.sizeDelta = right;
    }

    private IEnumerator RestoreSlot()
    {
        var right = new Vector2(33f, 33f);
        var curSize = TrashRect.sizeDelta;
        float dist = (right - curSize).magnitude;

        // Shrinking to 33x33 is faster. At 60 fps the factor is about 0.67 and the loop stops
        // within 0.05.
        while (dist > 5f / 100f)
        {
            curSize = Vector2.Lerp(curSize, right, Time.unscaledDeltaTime * 40f);

            TrashRect.sizeDelta = curSize;

            dist = (right - curSize).magnitude;
            yield return null; ;
        }

        TrashRect.sizeDelta = right;
    }

    private void ShowPopupDelBeast(BeastSpirit target, bool isLocked)
    {
        var delBeast = new UIWindowInfo
        {
            Title = App.Instance.Lang.Word(93000000),
            Content = App.Instance.Lang.Word(93000001),

            UseMargin = false,
            MBActive = false,

            LBActive = true,
            LBttnText = App.Instance.Lang.Word(93000002),
            LBttnAction = () =>
            {
                // isLocked holds the lock state from before RequestDeleteBeast forced it on, so
                // only beasts that were already locked get the extra warning.
                if (isLocked)
                    ShowPopupDelLockedBeast(target);
                else
                    ExecuteDeleteBeast(target);
            },

            RBActive = true,
            RBttnText = App.Instance.Lang.Word(13),
            RBttnAction = () => CancelDeleteBeast(target, isLocked),

            WidthSize = 165,
            HeightSize = 100,
        };
        // The back key behaves like the cancel button.
        delBeast.BackAction = () => delBeast.RBttnAction();
        App.Instance.UI.ShowPopupWindow(delBeast);
    }

    private void ShowPopupDelLockedBeast(BeastSpirit target)
    {
        var delBeast = new UIWindowInfo
        {
            Title = App.Instance.Lang.Word(93000000),
            Content = App.Instance.Lang.Word(93000011),

            UseMargin = false,
            MBActive = false,

            LBActive = true,
            LBttnText = App.Instance.Lang.Word(93000002),
            LBttnAction = () => ExecuteDeleteBeast(target),

            RBActive = true,
            RBttnText = App.Instance.Lang.Word(13),
            RBttnAction = () => CancelDeleteBeast(target, true),

            WidthSize = 165,
            HeightSize = 130,
        };
        delBeast.BackAction = () => delBeast.RBttnAction();
        App.Instance.UI.ShowPopupWindow(delBeast);
    }

    private void CancelDeleteBeast(BeastSpirit target, bool isLocked)
    {
        // The beast's original lock flag is put back before it is returned to the lobby.
        target.SelfData.IsLock = isLocked;
        target.DropOnLobby();
        
        StopAllCoroutines();
        StartCoroutine(RestoreSlot());
        GameHost.LobbyRuler.RequestBeastTouchEnable();

        requested = false;
        TouchOverFXObj.SetActive(false);
    }

    private void ExecuteDeleteBeast(BeastSpirit target)
    {
        // The beast is removed first, then the can shrinks, the delete FX plays and a confirmation
        // splash is shown.
        GameHost.LobbyRuler.RemoveBeastBaby(target);

        StopAllCoroutines();
        StartCoroutine(RestoreSlot());

        DeleteFXObj.Play();
        GameHost.LobbyRuler.RequestBeastTouchEnable();

        requested = false;
        TouchOverFXObj.SetActive(false);

        App.Instance.UI.ShowSplash(App.Instance.Lang.Word(93000020));
    }
}
