/*
 * Shows one beast in the book. Initialize places and spawns its model and sets its name.
 * ReloadInfo then switches between the level with an idle animation and the unknown mask,
 * depending on whether the user knows the beast.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBookBeastItem : MonoBehaviour
{
    public RectTransform BeastParent;
    public Text Level;
    public UIStringController Name;
    public GameObject UnknownMask;
    Animator BeastAnim;

    const float BeastSize = 130f;
    /// <summary>
    /// ReloadInfo and OnDisable can run before Initialize has spawned the model, so both return
    /// early until this is set.
    /// </summary>
    bool initialized = false;

    public void Initialize(int id)
    {
        BeastParent.anchoredPosition = GetPosition(id);
        var beast = App.Instance.BeastElements.GetLobbyPrefab(id);
        var gameObject = Instantiate(beast) as GameObject;
        gameObject.transform.SetParent(BeastParent);
        gameObject.transform.localScale = Vector3.one * BeastSize;
        gameObject.transform.localPosition = Vector3.zero;
        var spirit = gameObject.AddComponent<BeastSpirit>();
        spirit.InitializeBookBeast();
        BeastAnim = spirit.Animator;
        Name.ChangeStringID(id);
        initialized = true;
    }

    public void ReloadInfo(int id)
    {
        if (initialized == false)
            return;

        var beastKnown = UserProperty.BeastKnownDic[id];

        if (beastKnown)
        {
            Level.text = UserProperty.BeastLevel[id].Value.ToString();
            BeastAnim.gameObject.SetActive(true);
            UnknownMask.SetActive(false);

            if (BeastAnim.hasBoundPlayables)
            {
                BeastAnim.enabled = true;
                // Dividing by the time scale cancels it out: at timeScale 0.5 the speed is 2, so
                // the idle plays at real-time rate.
                BeastAnim.speed = 1f / Time.timeScale;
                BeastAnim.Play("Beast_Idle");
            }
        }
        else
        {
            BeastAnim.enabled = false;
            BeastAnim.gameObject.SetActive(false);
            UnknownMask.SetActive(true);
        }
    }

    void OnDisable()
    {
        if (initialized == false)
            return;

        BeastAnim.enabled = false;
    }

    Vector2 GetPosition(int id)
    {
        // The default offset is (0, 12); only the two listed IDs get y 20.
        Vector2 pos = new Vector2(0, 12);

        switch (id)
        {
            case 1000010: pos.y = 20f; break;
            case 1000011: pos.y = 20f; break;
        }

        return pos;
    }
}
