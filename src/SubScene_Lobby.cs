/*
 * Lobby scene component that holds inspector references to lobby UI and computes the lobby's
 * playable area. Initialize fits LobbyAreaRect to the screen and sets which shop and service
 * objects are visible. LateInitialize then builds the fence from the camera, floor and main menu
 * positions, and splits it into a 10 by 10 grid. It also sets up the creator, five lane slots, the
 * role colors and GameHost.LobbyRuler. LobbyFence is shared state read by the in-fence test,
 * random placement, grid conversion and gizmos, so SetLobbyFence must run before any of them.
 */
using BomberCsv;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Playables;

public class SubScene_Lobby : SubScene
{
    [System.Serializable]
    public class RoleColor
    {
        public eBeastRole Role;
        public Color Color;
    }

    public RectTransform LobbyAreaRect = null;
    public Transform LobbyTop = null;

    public GameObject BeastParent;
    public GameObject Floor;
    public GameObject FloorMesh;
    public GameObject MainMenuTop;

    public UINoneTouchGuide NoneTouchGuide;

    [Space(10)]
    public UIBeastCreator BeastCreator;
    public UIBeastCreateSelector BeastCreateSelector;

    [Space(10)]
    public Text Gold;
    public Text Candy;
    public Text Meat;
    public Text Level;

    [Space(10)]
    public UITabMenu MainMenu;

    [Space(10)]
    public UILevelBeastTab LevelBeastTab;
    public Gradient BeastGradeColors;
    public UILevelCreateItem LevelCreateItemCandy;
    public UILevelCreateItem LevelCreateItemCreatorUpgrade;
    public UILevelCreateItem LevelCreateItemOverclock;
    public UILevelBattleItem LevelBattleItemCandy;
    public UILevelInventBind LevelInventBind;

    public UIQuestItem QuestItem;

    public UIBookBeastElement BookBeastElement;
    public UIBossLibraryItem BossLibraryElement;
    public UIBossLibraryCamera BossLibraryCamera;

    public UIShopBookTypeElement ShopIAPElement;
    public UIShopMargin ShopIAPMargin;
    public UIShopIAPPartPackItem ShopIAPPackageElement;
    public UIShopIAPPartGrowthItem ShopIAPGrowthElement;
    public Color[] ShopIAPGrowthPackColors;
    public UIShopGamePartSpeedItem ShopGameSpeedItem;
    public UIShopGamePartMeatGoldItem ShopGameMeatGoldItem;
    public UIShopGamePartMeatEggItem ShopGameMeatEggItem;
    public UIShopADPartItem ShopADItem;

    [Space(10)]
    public Text BeastCount;
    public Text BeastMaxCount;

    [Space(10)] 
    public UIAutoUnion AutoUnion;
    public UIAutoCreator AutoCreator;

    public Dictionary<int, UIBeastLaneSlot> LaneSlots { get; set; }
    [Space(10)]
    public UIBeastLaneSlot LaneSlotSample;

    public Animator BeastESCAnim;
    public UILaneESCPool BeastESCPool;

    [Space(10)]
    public UIEquipSetSlot EquipSetSlotSample;
    public UIEquipInventorySlot EquipInvenSlotSample;
    [Space(5)]
    public UIEquipMicrowaveSlot[] EquipMicrowaveSlots;
    public UIEquipMicrowaveButton EquipMicrowaveButton;
    public UIEquipEmergencySlot EquipEmergencySlot;
    public UIEquipTrashSlot EquipTrashSlot;
    public Image EquipFakePickItem;
    public UIEquipItemInfo EquipItemInfo;

    [Space(10)]
    public Dictionary<eBeastRole, Color> RoleColorDic = new Dictionary<eBeastRole, Color>();
    [Space(10)]
    public List<RoleColor> EquipRoleColors;
    public List<Color> EquipGradeColors;
    public Gradient EquipLevelColors;

    [Space(10)]
    public UILevelAccountWindow AccountLevelUp;
    public UINewBeastWindow NewBeast;
    public UIHelpWindow HelpWindow;
    public UIOptionWindow OptionWindow;
    public UIBossLibraryStoryWindow BossLibraryWindow;

    [Space(10)] 
    public List<UILockButton> LockButtons;
    public UIUnlockEmphasis UnlockEmphasis;
    public UIUnlockEmphasis EquipEmphasis;
    public UIUnlockEmphasis QuestEmphasis;

    [Space(10)]
    public GameObject RewardNoticeMain;
    public GameObject RewardNoticeQuest;
    public GameObject RewardNoticeBook;
    public GameObject RewardNoticeBoss;

    [Space(10)]
    public Button Option;
    public EventTrigger GSLeaderBoard;
    public UIAnimationEvent GSLeaderBoardEvent;
    public EventTrigger GSAchievement;
    public UIAnimationEvent GSAchievementEvent;

    [Space(10)]
    public GameObject EquipGuide;
    public UIEquipGuideCircle EquipGuideCircle;

    [Space(10)]
    public ParticleSystem LevelUpFX;

    [Space(10)]
    public UITutorial Tutorial;
    public UIBeastCreatorSelectorTutorial TutorialCreatorSelector;

    [Space(10)]
    public UIBeastInfoWindow BeastInfo;

    [Space(10)]
    public UIWindowForCloud CloudCheckWindow;
    public UICloudService CloudExecuter;
    
    [Space(10)] 
    public Image EndingCurtainWhite;
    public Image EndingCurtainBlack;

    [Space(10)]
    public UIBeastTrash BeastTrash;
    public UIMutantMachine MutantMachine;

    /// <summary>
    /// Number of grid cells along each axis of the fence.
    /// </summary>
    private const int CellCount = 10;

    /// <summary>
    /// screenRate and bottom become the vertical anchors of LobbyAreaRect, in normalized parent
    /// space where 0 is the bottom edge and 1 the top.
    /// </summary>
    public void Initialize(float screenRate, float bottom = 0)
    {
        foreach (GameObject var in FindObjectsOfType(typeof(GameObject)) as GameObject[])
        {
            Debug.Log("------------------->  name = " + var.name);
        }
        
        LobbyAreaRect.anchorMax = new Vector2(LobbyAreaRect.anchorMax.x, screenRate);
        LobbyAreaRect.anchorMin = new Vector2(LobbyAreaRect.anchorMin.x, bottom);

        SetUIRatio();

        foreach (Button btn in GetComponentsInChildren<Button>())
        {
            Debug.Log("主页按钮   name = " + btn.name + "   type = " + btn.GetType());
        }
        
        // GameObject.Find only returns active objects, so "GameService" and "Shop" must be active
        // in the scene when this runs.
        GameObject.Find("GameService").SetActive(false);

        GameObject.Find("Shop").SetActive(true);
        ShopADItem.gameObject.SetActive(false);
        ShopIAPMargin.gameObject.SetActive(false);
        ShopIAPElement.gameObject.SetActive(false);
    }

    private bool DrawGizmo = true;

    public void LateInitialize()
    {
        // The fence must exist before the grid, because InitializeGrid divides the fence extents.
        SetLobbyFence();
        InitializeGrid();

        BeastCreator.Initialize();
        InitializeLaneSlots();

        GameHost.LobbyRuler.Initialize();
    }

    private void InitializeLaneSlots()
    {
        LaneSlots = new Dictionary<int, UIBeastLaneSlot>();
        // Slot 0 is the sample itself. Slots 1 to 4 come from GameObjectCreator.MakeBro called on
        // the sample, giving five lanes keyed 0 to 4.
        LaneSlots.Add(0, LaneSlotSample);

        LaneSlotSample.Initiailize(0);

        for (int i = 1; i < 5; i++)
        {
            UIBeastLaneSlot slot = GameObjectCreator.MakeBro(LaneSlotSample.gameObject).GetComponent<UIBeastLaneSlot>();
            slot.Initiailize(i);
            LaneSlots.Add(i, slot);
        }

        // Colors are added per enum value. A role listed twice in EquipRoleColors makes Add throw.
        // A second call throws too, because RoleColorDic is only created at field initialization.
        foreach (eBeastRole role in System.Enum.GetValues(typeof(eBeastRole)))
        {
            foreach (RoleColor color in EquipRoleColors)
            {
                if (color.Role == role)
                {
                    RoleColorDic.Add(role, color.Color);
                }
            }
        }
    }

    public void ActiveLockButton()
    {
        LockButtons.ForEach(l => { l.Initialize(); });
    }

    /// <summary>
    /// Lobby bounds as (left x, right x, lower y, upper y), the order IsInLobbyFence tests them in.
    /// </summary>
    public Vector4 LobbyFence { get; private set; }
    public Vector2 LobbyCenter { get; private set; }

    public Vector2 CreatorPos
    {
        get
        {
            // The creator's centre, raised by PositionCorrectY. Together with CreatorRadius it
            // defines the circle that random placement avoids.
            Vector2 pos = BeastCreator.transform.position;
            pos.y += BeastCreator.PositionCorrectY;
            return pos;
        }
    }

    public float CreatorRadius
    {
        get { return BeastCreator.Radius; }
    }

    public float BeastRenderLimitY
    {
        get
        {
            float buttonMargin = 5f;
            // Beasts render up to 5 units below the lobby top offset; spirit icons below use a
            // 3-unit margin instead.
            return GameHost.GameScreen.LobbyOffsetTop - (buttonMargin);
        }
    }

    public float SpiritIconRenderLimitY
    {
        get
        {
            float buttonMargin = 3f;
            return GameHost.GameScreen.LobbyOffsetTop - (buttonMargin);
        }
    }

    /// <summary>
    /// Added to the raw fence to pull each side inward: left +5, right -4, lower y +1, upper y
    /// -4.5.
    /// </summary>
    private Vector4 lobbyFenceMargin = new Vector4(5, -4f, 1, -4.5f);

    public void SetLobbyFence()
    {
        GameScreen screen = GameHost.GameScreen;
        Vector3 lobbyCameraPos = App.Instance.LobbyCamera.transform.position;
        float lobbyScreenSize = screen.LobbyScreenSize;

        float floorY = Floor.transform.position.y;
        float mainMenuTop = GameHost.Bind.Lobby.MainMenuTop.transform.position.y;

        // Wide3_4 screens move left and right a further 5.5 inward and take another 0.5 off the
        // upper edge.
        if (PhoneInfo.ScreenType == eScreenType.Wide3_4)
        {
            lobbyFenceMargin.x += 5.5f;
            lobbyFenceMargin.y -= 5.5f;
            lobbyFenceMargin.w -= 0.5f;
        }

        float width = screen.LobbyWorldWidth;
        float halfWidth = width * 0.5f;
        float leftX = -halfWidth;
        float rightX = halfWidth;
        
        // Example: a LobbyWorldWidth of 20 gives x from -10 to 10, which the default margin turns
        // into -5 and 6. The centre uses the camera's x rather than the fence midpoint, and the
        // middle of the fence's y range.
        LobbyFence = new Vector4(leftX, rightX, mainMenuTop, floorY) + lobbyFenceMargin;
        LobbyCenter = new Vector2(lobbyCameraPos.x, (LobbyFence.z + LobbyFence.w) * 0.5f);
    }

    public bool IsInLobbyFence(Vector2 pos)
    {
        return pos.x >= LobbyFence.x &&
               pos.x <= LobbyFence.y &&
               pos.y >= LobbyFence.z &&
               pos.y <= LobbyFence.w;
    }

    public Vector2 GetRandomPosInsideFence(float margin)
    {
        // Random.Range with floats includes both ends. The margin keeps the point at least that
        // far from every side.
        float x = UnityEngine.Random.Range(LobbyFence.x + margin, LobbyFence.y - margin);
        float y = UnityEngine.Random.Range(LobbyFence.z + margin, LobbyFence.w - margin);
        Vector2 pos = new Vector2(x, y);

        if (IsOutsideCreator(pos)) return pos;

        // A point inside the creator circle is discarded and a new one is drawn by recursion,
        // which adds one stack frame per retry.
        return GetRandomPosInsideFence(margin);
    }

    public bool IsOutsideCreator(Vector2 pos)
    {
        return (CreatorPos - pos).magnitude > CreatorRadius;
    }
    
    private void OnDrawGizmos()
    {
        // Draws only in play mode, once LobbyFence has been computed. The two lines mark the
        // fence's lower and upper y edges.
        if (!DrawGizmo || !Application.isPlaying)
            return;

        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(new Vector2(LobbyFence.x, LobbyFence.z), new Vector2(LobbyFence.y, LobbyFence.z));
        Gizmos.DrawLine(new Vector2(LobbyFence.x, LobbyFence.w), new Vector2(LobbyFence.y, LobbyFence.w));
    }

    public float GridSpaceX { get; private set; }
    public float GridSpaceY { get; private set; }

    public void InitializeGrid()
    {
        // When the fence spans x = 0, |left| + |right| equals its width. For example, -5 and 6
        // give 11, so GridSpaceX is 1.1. The y spacing is |upper| - |lower|; for example, 12 and 2
        // give 10, so GridSpaceY is 1.0.
        Vector3 absFenceX = new Vector3(Mathf.Abs(LobbyFence.x), Mathf.Abs(LobbyFence.y));
        Vector3 absFenceY = new Vector3(Mathf.Abs(LobbyFence.w), Mathf.Abs(LobbyFence.z));

        float sumX = (absFenceX.x + absFenceX.y);
        float subY = absFenceY.x - absFenceY.y;
        float gridCnt = CellCount;

        GridSpaceX = sumX / gridCnt;
        GridSpaceY = subY / gridCnt;
    }

    /// <summary>
    /// Returns the centre of column offsetX. With left -5 and spacing 1.1, column 0 gives -5 + 0 +
    /// 0.55 = -4.45.
    /// </summary>
    public float GetGridXPos(int offsetX)
    {
        float startPos = LobbyFence.x;
        float space = GridSpaceX * offsetX;
        float half = GridSpaceX / 2.0f;

        return startPos + space + half;
    }

    public float GetGridYPos(int offsetY)
    {
        float startPos = LobbyFence.z;
        float space = GridSpaceY * offsetY;
        float half = GridSpaceY / 2.0f;

        return startPos + space + half;
    }

    public Vector2 GetLobbyPosByGrid(int x, int y)
    {
        float xPos = GetGridXPos(x);
        float yPos = GetGridYPos(y);

        return new Vector2(xPos, yPos);
    }

    /// <summary>
    /// Reverses GetGridXPos: -4.45 + 5 = 0.55, and 0.55 / 1.1 = 0.5, which the int cast truncates
    /// toward zero, giving column 0.
    /// </summary>
    public int GetGridXFromPos(float xPos)
    {
        xPos += Mathf.Abs(LobbyFence.x);

        return (int)(xPos / GridSpaceX);
    }

    /// <summary>
    /// Subtracts |lower y| and divides by GridSpaceY. With lower 2 and spacing 1, y 5.5 gives 3.5,
    /// truncated to row 3, which matches GetGridYPos(3) = 5.5.
    /// </summary>
    public int GetGridYFromPos(float yPos)
    {
        yPos -= Mathf.Abs(LobbyFence.z);

        return (int)(yPos / GridSpaceY);
    }
}
