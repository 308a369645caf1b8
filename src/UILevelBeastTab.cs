/*
 * Holds the normal and mutant cards for one beast pair. Initialize copies the normal card to make
 * the mutant card, puts the mutant sprite on it and lays it over the same area. It then wires the
 * Normal and Mutant buttons to show one card and hide the other. ReloadInfo hides the whole tab
 * until either beast has a level.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelBeastTab : MonoBehaviour
{
    public Button Normal;
    public UILevelBeastItem ItemNormal;
    public Button Mutant;
    public Sprite MutantBasePanelSprite;

    public GameObject NormalItemObj { get; set; }
    public GameObject MutantItemObj { get; set; }
    public UILevelBeastItem ItemMutant { get; set; }
    public bool IsShowEX { get; set; }
    public int NormalID { get; set; }
    public int MutantID { get; set; }

    public void Initialize()
    {
        IsShowEX = false;

        NormalItemObj = ItemNormal.gameObject;
        // The copy goes first among its siblings and takes the normal card's offsets, so both
        // cards occupy the same spot.
        MutantItemObj = GameObjectCreator.MakeBro(NormalItemObj);
        MutantItemObj.transform.SetAsFirstSibling();
        MutantItemObj.name = "MutantItem";

        ItemMutant = MutantItemObj.GetComponent<UILevelBeastItem>();

        ItemMutant.BasePanel.sprite = MutantBasePanelSprite;

        RectTransform rectN = NormalItemObj.GetComponent<RectTransform>();
        RectTransform rectM = MutantItemObj.GetComponent<RectTransform>();
        rectM.offsetMin = rectN.offsetMin;
        rectM.offsetMax = rectN.offsetMax;

        Normal.onClick.AddListener(()=>
        {
            NormalItemObj.SetActive(true);
            MutantItemObj.SetActive(false);
            App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_MenuClick");
        });
        // Starts with the normal card visible.
        MutantItemObj.SetActive(false);
        Mutant.onClick.AddListener(()=>
        {
            NormalItemObj.SetActive(false);
            MutantItemObj.SetActive(true);
            App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_MenuClick");
        });

        ItemNormal.IsCandy = false;
        ItemMutant.IsCandy = false;
    }

    public void ReloadInfo()
    {
        int lvN = UserProperty.BeastLevel[NormalID].Value;
        int lvM = UserProperty.BeastLevel[MutantID].Value;

        // The tab shows when either beast's level is above 0.
        if ( lvN > 0 || lvM > 0 )
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
}
