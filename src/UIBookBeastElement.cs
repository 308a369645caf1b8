/*
 * Pairs two book items (the sample item on the left and one made from it on the right) with a
 * reward. Each frame it hides a beast model whose world y leaves the band between bottomHidePos
 * and ObjectHideGuide, and shows it again when it returns.
 */
using UnityEngine;

public class UIBookBeastElement : MonoBehaviour
{
    public UIBookBeastItem ItemSample;
    public UIBookBeastReward Reward;
    public Transform ObjectHideGuide;

    /// <summary>
    /// These flags track the last state set, so SetActive runs only on a change and not every
    /// frame.
    /// </summary>
    bool showLeft = true;
    bool showRight = true;
    const float bottomHidePos = -10f;

    public UIBookBeastItem ItemLeft { get; set; }
    public UIBookBeastItem ItemRight { get; set; }

    public void Initialize()
    {
        ItemLeft = ItemSample;
        var right = GameObjectCreator.MakeBro(ItemSample.gameObject);
        ItemRight = right.GetComponent<UIBookBeastItem>();
        // Keeps the reward after both items in sibling order.
        Reward.transform.SetAsLastSibling();
    }

    void Update()
    {
        if (showLeft)
        {
            // A model hides at y >= guide or y < -10, and showing needs y strictly inside that
            // band. At y of exactly -10 neither test passes, so the current state holds.
            if (ItemLeft.BeastParent.transform.position.y >= ObjectHideGuide.transform.position.y || ItemLeft.BeastParent.transform.position.y < bottomHidePos)
            {
                showLeft = false;
                ItemLeft.BeastParent.gameObject.SetActive(false);
            }
        }
        else
        {
            if (ItemLeft.BeastParent.transform.position.y < ObjectHideGuide.transform.position.y && ItemLeft.BeastParent.transform.position.y > bottomHidePos)
            {
                showLeft = true;
                ItemLeft.BeastParent.gameObject.SetActive(true);
            }
        }

        if (showRight)
        {
            if (ItemRight.BeastParent.transform.position.y >= ObjectHideGuide.transform.position.y || ItemRight.BeastParent.transform.position.y < bottomHidePos)
            {
                showRight = false;
                ItemRight.BeastParent.gameObject.SetActive(false);
            }
        }
        else
        {
            if (ItemRight.BeastParent.transform.position.y < ObjectHideGuide.transform.position.y && ItemRight.BeastParent.transform.position.y > bottomHidePos)
            {
                showRight = true;
                ItemRight.BeastParent.gameObject.SetActive(true);
            }
        }
    }
}
