/*
 * Shows the stat window for one beast under the slot the player tapped. ShowWindow initializes the
 * window the first time it is used. It then moves the arrow to the slot, pushes a back-key handler
 * and resets every stat group. It fades the window in, and only after the fade observable emits
 * does it fill the groups with the beast's values. closeWindow hides the window and disables the
 * Close button again.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

/// <summary>
/// 가축 상세 내부 데이터 관리
/// </summary>
public class UIBeastInfoWindow : MonoBehaviour
{
    public RectTransform Arrow;
    public Button Background;
    public Button Close;
    public UIBeastInfoStatGroup[] Stats;

    /// <summary>
    /// This is the vertical gap, in world units, between the slot and the window.
    /// </summary>
    private const float distFromSlot = 1.55f;
    private bool isInitialized;

    public void Initialize(Vector2 slotPos)
    {
        Close.onClick.AddListener(() =>
        {
            closeWindow();
            App.Instance.BackKeyExecute.Pop();
        });
        Background.onClick.AddListener(() =>
        {
            closeWindow();
            App.Instance.BackKeyExecute.Pop();
        });

        var tmPos = transform.position;
        // The window's height is set once, from the slot that was passed on first use. Later calls
        // only move the arrow sideways.
        tmPos.y = slotPos.y - distFromSlot - PhoneInfo.ScreenRatio;
        transform.position = tmPos;

        // Close stays disabled during the fade-in and is enabled in ShowStat. Background is not
        // disabled.
        Close.enabled = false;
        isInitialized = true;
    }

    public void ShowWindow(int beastID, Vector2 slotPos)
    {
        if (!isInitialized) Initialize(slotPos);

        Vector3 arrowPos = Arrow.transform.position;
        arrowPos.x = slotPos.x;
        Arrow.transform.position = arrowPos;

        App.Instance.BackKeyExecute.Push(() => closeWindow());

        for (int i = 0; i < Stats.Length; i++)
        {
            // Any running value display is stopped and each group is zeroed before the fade, so
            // the previous beast's numbers never appear.
            Stats[i].StopShowValueEvent();
            Stats[i].ClearStat();
        }

        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_WindowOpen");

        // The stats are filled from the fade's subscription, so the values are computed only after
        // the window is shown.
        App.Instance.UI.FadeInWindow(gameObject, 16f).Subscribe(_ =>
        {
            ShowStat(beastID);
        });
    }

    protected void ShowStat(int beastID)
    {
        Close.enabled = true;

        for (int i = 0; i < Stats.Length; i++)
        {
            Stats[i].FindStats(beastID);
            Stats[i].ShowStats();
        }
    }

    /// <summary>
    /// This does not pop the back-key stack. The button handlers do that themselves.
    /// </summary>
    protected void closeWindow()
    {
        gameObject.SetActive(false);

        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_MenuClick");
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_WindowClose");

        Close.enabled = false;
    }
}
