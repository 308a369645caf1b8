/*
 * One invention row. SetItemType picks the icon, InitializeStrings binds the name string and a
 * description string whose ID is one above the name's, and ReloadInfo fills in the level and
 * effect value from the user's level. An invention at level zero shows the not-owned mask and a
 * zero effect. An owned one shows its level factor as a percent, for example 0.15 as 15, and MAX
 * at the top level.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelInventItem : UILevelItem
{
    public eInvent ItemType { get; set; }

    public UIStringController ItemDescript;

    public LobbyRuler LobbyRuler;
    
    public GameObject NoHaveMask;
    public GameObject PickedFXObj;

    public void ReloadInfo()
    {
        // 레벨
        int level = UserProperty.InventLevel[ItemType].Level;

        // 못가진 발명품
        if (level == 0)
        {
            Level.text = level.ToString();            
            NoHaveMask.SetActive(true);
            // 아직 정보가 없으니 표기해주지 않는다.
            ItemDescript.Value = 0f;
        }
        // 보유중인 발명품
        else
        {
            GameData gameDB = GameHost.GameDB;
            NoHaveMask.SetActive(false);
            // 레벨에 따른 이펙트값
            float factor = gameDB.InventionDic[ItemType].Value[level].Factor;

            // 이펙트 값
            ItemDescript.Value = factor * 100f;

            if (gameDB.IsInventMaxLevel(ItemType))
            {
                Level.text = "MAX";
            }
            else
            {
                Level.text = level.ToString();
            }
        }
    }
    
    public void ShowPickItemFX()
    {
        PickedFXObj.SetActive(true);
    }

    public void SetItemType(eInvent type)
    {
        ItemType = type;

        Icon.sprite = App.Instance.UIElements.InventIconDic[type];
    }

    public void InitializeStrings()
    {
        int nameKey = (int)ItemType;
        ItemName.ChangeStringID(nameKey);

        // 설명 텍스트        
        ItemDescript.ChangeStringID(nameKey + 1);
    }
}
