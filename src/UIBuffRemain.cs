/*
 * Shows buff icons on screen, one object per eBuffIconType value, using the enum's integer value
 * as the slot index. UIBuffIconsHandler turns slots on and off and starts or stops each icon's
 * countdown, which runs in a UIBuffRemain subclass. When a countdown ends, its OnComplete callback
 * hides the slot and clears its flag. The gold-reward icon has no countdown and is only shown or
 * hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public enum eBuffIconType
{
    Ads_RewardGoldBuff,
    SupportFire_Healer,
    SupportFire_Attacker,
    SupplyBoxSpeedUp,
    AT_Field,
    Ads_Damage,
    Ads_Defense,
    Ads_Attack,
    EquippedStageClear
}

public class UIBuffIconsHandler : MonoBehaviour
{
    public GameObject[] BuffIconObjs;


    bool[] buffIconActiveState;
    UIBuffRemain[] uiBuffIcons;

    private void Start()
    {
        // Slots are fixed at five, so BuffIconObjs needs exactly five entries, each with a
        // UIBuffRemain child, and only the first five enum values, up to AT_Field, map to a slot.
        uiBuffIcons = new UIBuffRemain[5];
        buffIconActiveState = new bool[5];

        for (int i = 0; i < BuffIconObjs.Length; i++)
        {
            UIBuffRemain comp = BuffIconObjs[i].GetComponentInChildren<UIBuffRemain>();
            this.uiBuffIcons[i] = comp;
            BuffIconObjs[i].SetActive(false);
            buffIconActiveState[i] = false;
        }

        this.uiBuffIcons[0].OnComplete = () => { BuffIconObjs[0].SetActive(false); buffIconActiveState[0] = false; };
        this.uiBuffIcons[1].OnComplete = () => { BuffIconObjs[1].SetActive(false); buffIconActiveState[1] = false; };
        this.uiBuffIcons[2].OnComplete = () => { BuffIconObjs[2].SetActive(false); buffIconActiveState[2] = false; };
        this.uiBuffIcons[3].OnComplete = () => { BuffIconObjs[3].SetActive(false); buffIconActiveState[3] = false; };
        // When its countdown ends, the AT_Field slot also calls InGameAffect.Invalidation.
        this.uiBuffIcons[4].OnComplete = () => { BuffIconObjs[4].SetActive(false); buffIconActiveState[4] = false; InGameAffect.Instance.Invalidation(); };

    }

    public void ActiveBuffIcon(eBuffIconType type, float duration = 0.0f)
    {
        int typeToInt = (int)type;
        this.BuffIconObjs[typeToInt].SetActive(true);
        this.buffIconActiveState[typeToInt] = true;
        // duration is ignored for the gold icon.
        if (IsGoldBuffIcon(type) == false)
        {
            this.uiBuffIcons[typeToInt].StartBuffRemainCount(duration);
        }
    }

    public void InActiveBuffIcon(eBuffIconType type)
    {
        int typeToInt = (int)type;
        if (IsGoldBuffIcon(type) == false)
        {
            this.uiBuffIcons[typeToInt].StopBuffRemainCount();
        }
        this.BuffIconObjs[typeToInt].SetActive(false);
        this.buffIconActiveState[typeToInt] = false;
    }

    public void ListenToStageChangeEvent()
    {
        for (int i = 0; i < uiBuffIcons.Length; i++)
        {
            this.uiBuffIcons[i].ListenToStageChangeEvent();
        }
    }

    public bool GetBuffIconActiveState(eBuffIconType type)
    {
        int typeToInt = (int)type;
        return this.buffIconActiveState[typeToInt];
    }

    private bool IsGoldBuffIcon(eBuffIconType type)
    {
        return type == eBuffIconType.Ads_RewardGoldBuff;
    }
}

public abstract class UIBuffRemain : MonoBehaviour
{
    protected Slider slider;
    protected bool isActive;


    /// <summary>
    /// Starts as an empty action, so invoking it before the handler assigns its own does nothing.
    /// </summary>
    public Action OnComplete = () => { };

    void Awake()
    {
        this.slider = this.gameObject.GetComponentInChildren<Slider>();
    }

    public abstract void StartBuffRemainCount(float duration);
    public abstract void StopBuffRemainCount();

    public virtual void ListenToStageChangeEvent(){ }
}
