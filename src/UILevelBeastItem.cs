/*
 * One beast card in the level list. ReloadInfo shows a "?" placeholder until BeastKnownDic marks
 * the beast known. After that it runs Initialize once to set the name, skill text and grade color,
 * and on every reload it fills level, power, stamina and cost. Initialize clears isUnknownBeast so
 * SetUnknownState can apply again. Level-up clicks go through GameHost.RequestBeastLevelUp, and
 * haptics and FX play only when it reports success.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class UILevelBeastItem : UILevelItem
{
    #region Public & Private

    public int ID { get; set; }
    public UILevelBeastTab ParentTab { get; set; }
    public UIBeastLevelUPEventTrigger HoldLevelUp;

    public Text Power;
    public Text Stamina;

    public GameObject MutantGuide;
    public GameObject SkillLockObj;
    public GameObject SkillStatObj;

    public UIStringController SkillName;
    public UIStringController SkillDescript;

    public Image BasePanel;
    public Image GradePanelA;

    private bool isMutant = false;
    private bool isUnknownBeast = false;
    private bool initialized = false;

    #endregion Public & Private

    #region Util

    public void ReloadInfo()
    {
        if (UserProperty.BeastKnownDic[ID] == false)
        {
            SetUnknownState();
            return;
        }

        if (!initialized)
        {
            Initialize();
        }

        int level = UserProperty.BeastLevel[ID].Value;
        // Skill details unlock at level 100. This is separate from the BeastMaxLevel check below.
        bool max_level = level >= 100;
        SkillStatObj.SetActive(max_level);
        SkillLockObj.SetActive(!max_level);

        GameData DB = GameHost.GameDB;



        double cost = DB.GetBeastLevelUpCost(ID);

        Level.text = level.ToString();
        Power.text = App.Instance.Lang.Unit(DB.GetBeastPower(ID));
        Stamina.text = string.Format("{0:#}", DB.GetBeastMaxStamina(ID));

        // At max level the cost text is left as it was, but SetButtonStateGold still runs with the
        // cost.
        if (level == GameHost.GameDB.BeastMaxLevel)
        {
            LevelUp.enabled = false;
            MaxLevelMask.SetActive(true);
            HoldLevelUp.IsButtonHold = false;
        }
        else
        {
            Cost.text = App.Instance.Lang.Gold(cost);
        }

        SetButtonStateGold(cost);
    }

    public void Initialize()
    {
        Icon.color = Color.white;
        isUnknownBeast = false;

        ItemName.ChangeStringID(ID);

        // For example, cardID 12 gives skill name id BeastBaseID + 100120 and description id
        // BeastBaseID + 100121.
        int cardID = ID % GameHost.GameDB.BeastBaseID;
        int skillId = GameHost.GameDB.BeastBaseID + 100000 + cardID * 10;
        int descriptId = skillId + 1;

        SkillName.ChangeStringID(skillId);
        SkillDescript.ChangeStringID(descriptId);

        SkillDB skillDB = GameHost.GameDB.SkillDic[ID];
        // Chance is stored as a fraction and shown as a percentage.
        float chance = skillDB.Chance * 100f;
        float value = skillDB.Value;
        // Heal skills show value times 100. Gold-up skills show value plus 1, so 0.5 appears as
        // 1.5.
        if (skillDB.Type == eSkillType.HealSelf || skillDB.Type == eSkillType.HealSelf_OnAttack ||
            skillDB.Type == eSkillType.HealWhole)
        {
            value *= 100f;
        }
        else if (skillDB.Type == eSkillType.AttackGoldUpWhole || skillDB.Type == eSkillType.AttackGoldUp)
        {
            value++;
        }

        SkillDescript.SetSkillValue(chance, value);

        // Re-enables the button that SetUnknownState disabled.
        SetEnableLevelButton();

        MutantGuide.SetActive(false);

        GradePanelA.color = GameHost.GameDB.GetBeastGradeColor(ID);

        initialized = true;
    }

    public void InitializeButton()
    {
        LevelUp.OnClickAsObservable().First().Repeat().Subscribe(_ =>
        {
            bool isLevelUped = false;
            GameHost.RequestBeastLevelUp(ID, out isLevelUped);
            if (isLevelUped)
            {
                RequestLevelUpHaptic();
                RunLevelUpFX();
            }
        });
    }

    public void SetMutantChance()
    {
        // An id ending in 1 is the mutant of its pair, matching the id + 1 pairing in
        // UILevelBeast.
        int mod = ID % 10;
        isMutant = mod == 1;          // 변종이면
        if (isMutant == false)
            MutantGuide.SetActive(false);
    }

    public void SetUnknownState()
    {
        // Repeated calls do nothing until Initialize clears the flag.
        if (isUnknownBeast) return;
        isUnknownBeast = true;
        Icon.color = new Color(0, 0, 0, 0.1f);
        ItemName.ChangeStringID(1000000);
        Level.text = "?";
        Power.text = "?";
        Stamina.text = "?";
        SkillStatObj.SetActive(false);
        SkillLockObj.SetActive(true);
        Cost.text = "-";
        GradePanelA.color = Color.black;
        // The mutant guide appears only while the beast is unknown; Initialize hides it again.
        if(isMutant)
            MutantGuide.SetActive(true);
        SetDisableLevelButton();
    }

    public void SetIcon(int id)
    {
        Icon.sprite = App.Instance.BeastElements.GetLobbyBeastIconSprite(id);
    }

    /// <summary>
    /// Maps GetBeastAfterAttack to one of five string ids by descending thresholds; 0.85 gives
    /// 50100403, and 0.70 or below gives the last one.
    /// </summary>
    int GetStringIDSpeedDescript()
    {
        if (GameHost.GameDB.GetBeastAfterAttack(ID) > 1.01f)    return 50100401;
        if (GameHost.GameDB.GetBeastAfterAttack(ID) > 0.91f) return 50100402;
        if (GameHost.GameDB.GetBeastAfterAttack(ID) > 0.80f) return 50100403;
        if (GameHost.GameDB.GetBeastAfterAttack(ID) > 0.70f) return 50100404;
        return 50100405;
    }
    #endregion Util

}
