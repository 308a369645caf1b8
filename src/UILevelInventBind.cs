/*
 * Scene references for the invention panel, read through UILevelInvent.Bind: progress, cost,
 * button, masks, item template and scroll content.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelInventBind : MonoBehaviour
{
    public Slider InventProgress;
    public UIStringController InventPercentText;

    public Text InventCost;
    public Button InventButton;
    public Slider InventCostGauge;
    public GameObject InventAllCompleteMask;
    public UILevelInventItem LevelInventItem;
    public GameObject NoInventMask;
    public RectTransform ScrollContentRect;
}
