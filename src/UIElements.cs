/*
 * Asset of shared UI sprites, objects and per-language font styles. InitializeElement turns each
 * serialized icon list into a dictionary. Each string key is parsed as the matching enum or as an
 * int, or kept as the string itself. FontStyleSetDic is instead built on first access. A duplicate
 * key, or a key that fails to parse, throws while building.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIElements : ScriptableObject
{
    [Serializable]
    public class IconSet
    {
        /// <summary>
        /// Parsed into the key type of the target dictionary, so for most lists the text must match
        /// an enum name or an integer.
        /// </summary>
        public string Key;
        public Sprite Icon;
    }

    public Sprite MeatIcon;
    public GameObject LockObj;
    public UIPopupMsgElement PopMsgElement;
    public RectTransform AgreementKR;
    public RectTransform AgreementEU;
    public Ending Ending;

    [Space(10)]
    public CharStyleSet DefaultFontStyleSet;
    [SerializeField] private List<LangFontStyle> fontStyleSets;

    [Space(10)]
    [SerializeField] private List<IconSet> shopIcons;
    [SerializeField] private List<IconSet> createIcons;
    [SerializeField] private List<IconSet> questIcons;
    [SerializeField] private List<IconSet> inventIcons;
    [SerializeField] private List<IconSet> battleIcons;
    [SerializeField] private List<IconSet> equipIcons;

    /// <summary>
    /// Cache behind FontStyleSetDic; it stays null until the first read.
    /// </summary>
    private Dictionary<eLang, CharStyleSet> fontStyleSetDic;

    public Dictionary<string, Sprite> ShopIconDic { get; private set; }
    public Dictionary<eLobbyStatus, Sprite> CreateIconDic { get; private set; }
    public Dictionary<eQuest, Sprite> QuestIconDic { get; private set; }
    public Dictionary<eInvent, Sprite> InventIconDic { get; private set; }
    public Dictionary<eBattleItem, Sprite> BattleIconDic { get; private set; }
    public Dictionary<int, Sprite> EquipIconDic { get; private set; }

    // UIStringController may ask before App has initialized the elements.
    public Dictionary<eLang, CharStyleSet> FontStyleSetDic
    {
        get
        {
            // Built only once, so later changes to fontStyleSets are not seen.
            if (fontStyleSetDic == null)
            {
                fontStyleSetDic = new Dictionary<eLang, CharStyleSet>();
                // Two entries for the same language make Add throw.
                fontStyleSets.ForEach(style => fontStyleSetDic.Add(style.Language, style.StyleSet));
            }
            return fontStyleSetDic;
        }
    }

    public void InitializeElement()
    {
        ShopIconDic = toIconDic(shopIcons, key => key);
        CreateIconDic = toIconDic(createIcons, toEnum<eLobbyStatus>);
        QuestIconDic = toIconDic(questIcons, toEnum<eQuest>);
        InventIconDic = toIconDic(inventIcons, toEnum<eInvent>);
        BattleIconDic = toIconDic(battleIcons, toEnum<eBattleItem>);
        // Equip keys go through int.Parse, so "12" becomes 12 and non-numeric text throws a
        // FormatException.
        EquipIconDic = toIconDic(equipIcons, int.Parse);
    }

    private static T toEnum<T>(string key)
    {
        // Enum.Parse here is case-sensitive and also accepts a numeric string such as "3".
        return (T)Enum.Parse(typeof(T), key);
    }

    private static Dictionary<T, Sprite> toIconDic<T>(List<IconSet> sets, Func<string, T> toKey)
    {
        Dictionary<T, Sprite> dic = new Dictionary<T, Sprite>();
        foreach (IconSet set in sets)
        {
            dic.Add(toKey(set.Key), set.Icon);
        }
        return dic;
    }
}
