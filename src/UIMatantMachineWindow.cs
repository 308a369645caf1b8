/*
 * Confirmation popup for a candy-priced beast change. ShowPopup fills the icon, name and formatted
 * cost from the given ID, masks the panel when candy is short, rebinds the cancel and execute
 * callbacks, and registers a back-key handler that acts like cancel. The buttons stay disabled
 * until the fade-in ends. Execute is enabled then only if candy still covers the cost.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;

public class UIMatantMachineWindow : MonoBehaviour 
{
    public Image BeastIcon;
    public UIStringController TargetName;
    public Text Cost;
    public Button CancelButton;
    public Button ExecuteButton;
    public GameObject NoMoneyMask;

    private bool isInitialized = false;

    void Initialize()
    {
        TargetName.ChangeStringID(60000001);
        CancelButton.enabled = false;
        ExecuteButton.enabled = false;
        isInitialized = true;
    }

    public void ShowPopup(int id, Action onCancel, Action onExecute)
    {
        if(!isInitialized) Initialize();
        BeastIcon.sprite = App.Instance.BeastElements.GetLobbyBeastIconSprite(id);
        string targetName = App.Instance.Lang.Word(id);
        TargetName.SetTextValue(targetName);
        int changeCost = GameHost.GameDB.MutantChangeDic[id].Cost;
        // Groups thousands, so 12345 becomes "12,345" under a comma-grouping culture.
        Cost.text = string.Format("{0:#,##0}", changeCost);
        NoMoneyMask.SetActive(UserProperty.Candy.Value < changeCost);


        // Clearing first keeps callbacks from earlier shows from firing alongside the new ones.
        CancelButton.onClick.RemoveAllListeners();
        ExecuteButton.onClick.RemoveAllListeners();

        CancelButton.onClick.AddListener(()=>
        {
            App.Instance.BackKeyExecute.Pop();
            closeWindow();
            onCancel();
        });
        ExecuteButton.onClick.AddListener(()=>
        {
            // The buttons pop the back-key entry pushed below, but the back-key handler itself
            // does not.
            App.Instance.BackKeyExecute.Pop();
            closeWindow();
            onExecute();
        });

        App.Instance.BackKeyExecute.Push(()=>{
            closeWindow();
            onCancel();
        });
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_WindowOpen", 0.0f);
        App.Instance.UI.FadeInWindow(gameObject, 16.0f)
        .Subscribe(_ =>{
            CancelButton.enabled = true;
            ExecuteButton.enabled = UserProperty.Candy.Value >= changeCost;
        });
    }

    void closeWindow()
    {
        CancelButton.enabled = false;
        ExecuteButton.enabled = false;
        this.gameObject.SetActive(false);

        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_WindowClose", 0.0f);
    }
}
