/*
 * One boss entry in the library. Initialize positions and scales an instance of the boss prefab,
 * strips it to a display model, shows its stage number, and wires the story and motion buttons.
 * ReloadInfo shows either the animated model or the unknown mask, depending on whether the boss's
 * stage is recorded as cleared, and passes that state to the reward button. Until Initialize runs,
 * ReloadInfo and OnDisable do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIBossLibraryItem : MonoBehaviour
{
    public RectTransform BossParent;
    public Button MotionButton;
    public UIBookBossReward BossReward;
    public UIStringController Name;
    public Text StageText;
    public Button StoryPopupButton;
    public GameObject UnknownMask;

    /// <summary>
    /// BossAnim is the animator on the model's Pivot child, which the model leaves disabled.
    /// </summary>
    private Animator BossAnim;
    private int BossStage = 0;
    private bool initialized = false;
    public void Initialize(int id)
    {
        BossParent.anchoredPosition = GetPosition(id);
        var prefab = GameHost.GameDB.BossDic[id];
        var go = Instantiate(prefab);
        go.transform.SetParent(BossParent);
        go.transform.localScale = Vector3.one * GetBossSize(id);
        go.transform.localPosition = Vector3.zero;
        var model = go.AddComponent<UIBossLibraryModel>();
        model.Initialize();
        BossAnim = model.Animator;

        Name.ChangeStringID(id);

        BossStage = GetBossStage(id);
        StageText.text = BossStage.ToString();

        // The story text id keeps the thousands and replaces the last three digits with 999. For
        // example, 4101301 gives 4101999.
        int storyID = (id/1000)*1000 + 999;

        StoryPopupButton.onClick.AddListener(() =>
        {
            GameHost.Bind.Lobby.BossLibraryWindow.ShowWindow(id, storyID);
        });

        MotionButton.onClick.AddListener(() =>
        {
            // The motion button does nothing for boss 4101301, and ReloadInfo also skips its idle
            // state.
            if(id == 4101301)return;
            // Raising the Library layer weight to 1 lets Lib_Attack, which lives on that layer,
            // take effect.
            int layerIndex = BossAnim.GetLayerIndex("Library");
            BossAnim.SetLayerWeight(layerIndex, 1);
            BossAnim.Play("Lib_Attack");
        });
        initialized = true;
    }

    public void ReloadInfo(int id)
    {
        if(!initialized)return;

        if(IsClearedBoss())
        {
            BossAnim.gameObject.SetActive(true);
            UnknownMask.SetActive(false);
            BossAnim.enabled = true;
            // Dividing by the time scale keeps the animation at real-time speed. For example,
            // timeScale 2 gives speed 0.5.
            BossAnim.speed = 1.0f / Time.timeScale;
            if(id != 4101301)BossAnim.Play("Lib_Idle");
            
            BossReward.ReloadInfo(id,true);
        }
        else
        {
            BossAnim.enabled = false;
            BossAnim.gameObject.SetActive(false);
            UnknownMask.SetActive(true);
            BossReward.ReloadInfo(id,false);
        }
    }

    void OnDisable()
    {
        if(!initialized)return;
        // Stops animating while hidden; ReloadInfo enables the animator again for cleared bosses.
        BossAnim.enabled = false;
    }

    private Vector2 GetPosition(int id)
    {
        // Ids that are not listed keep the default offset (0, 5).
        Vector2 position = new Vector2(0,5);
        if(id == 4101301)position = new Vector2(10,5);
        else if(id == 4102301)position = new Vector2(5,5);
        else if(id == 4103301)position = new Vector2(-15,3);
        else if(id == 4104301)position = new Vector2(10,5);
        else if(id == 4105301)position = new Vector2(-20,10);
        else if(id == 4106301)position = new Vector2(-25,5);
        else if(id == 4107301)position = new Vector2(-15,10);
        else if(id == 4108301)position = new Vector2(-55,5);
        else if(id == 4109301)position = new Vector2(-60,5);
        else if(id == 4100301)position = new Vector2(-25,-3);
        return position;
    }

    private bool IsClearedBoss()
    {
        bool isCleared = false;
        // Each matching record overwrites the flag, so the last record with this stage decides the
        // result. With no match, the result is false.
        UserProperty.BossClearInfos.ForEach((info) =>
        {
            if (BossStage == info.Stage)
                isCleared = info.IsClear;
        });
        return isCleared;
    }

    private int GetBossStage(int id)
    {
        // Unlisted ids get stage -1, which matches only a clear record whose stage is -1.
        int stage = -1;
        switch(id)
        {
            case 4101301: stage = 200; break;
            case 4102301: stage = 400; break;
            case 4103301: stage = 600; break;
            case 4104301: stage = 800; break;
            case 4105301: stage = 1000; break;
            case 4106301: stage = 1200; break;
            case 4107301: stage = 1400; break;
            case 4108301: stage = 1600; break;
            case 4109301: stage = 1800; break;
            case 4100301: stage = 2000; break;
        }
        return stage;
    }

    private float GetBossSize(int id)
    {
        // This value is the uniform scale applied to the model in Initialize, for example 120 for
        // 4101301.
        float size = -1;
        switch(id)
        {
            case 4101301: size = 120.0f; break;
            case 4102301: size = 120.0f; break;
            case 4103301: size = 110.0f; break;
            case 4104301: size = 110.0f; break;
            case 4105301: size = 120.0f; break;
            case 4106301: size = 140.0f; break;
            case 4107301: size = 130.0f; break;
            case 4108301: size = 100.0f; break;
            case 4109301: size = 100.0f; break;
            case 4100301: size =  70.0f; break;
        }
        return size;
    }
}
