/*
 * Builds and replaces the battle map object under the map parent for the current stage. Initialize
 * caches the parent, game data and starting theme; Prepare, also run on stage change, looks up the
 * stage's map entry and rebuilds only when no map exists, the theme or map type changed, or the
 * stage is a boss stage. A rebuild destroys the old object, instantiates the entry's prefab at the
 * battle screen's bottom-left, and adds a boss warning effect on an uncleared main boss stage. The
 * properties and FX methods read currentStageMapObj, so they need Prepare to have built a map.
 */
using System.Linq;
using UnityEngine;

public class BattleMapGenerator
{
    GameObject currentStageMapObj;

    // 프리팹이 Hpierarchy에 놓여질 부모 트랜스폼
    Transform mapParentTransform;

    eMapType prevStageMapType;

    // 맵 테마 바꾸면 다시 만들도록
    long prevThemeID;

    GameData gameDB;

    MapData mapData;



    // 배틀 맵 연출에서 필요한 것들

    // Prepare()에서 새 맵을 만들기 때문에
    // 변수는 액티브 시점부터 연출에 들어가기까지 오류가 없도록 체크
    public MapMultiScroll[] MapMultiScrolls
    {
        get
        {
            // Passing true also collects scroll components on inactive children.
            MapMultiScroll[] mapMultiScroll = currentStageMapObj.GetComponentsInChildren<MapMultiScroll>(true);

            return mapMultiScroll;
        }
    }

    public float MapLocalPosY
    {
        get
        {
            return currentStageMapObj.transform.localPosition.y;
        }
    }



    public void Initialize()
    {
        mapParentTransform = GameHost.Bind.Battle.MapParent;

        // These only seed comparisons; the first Prepare always builds, since no map exists yet.
        prevStageMapType = eMapType.City;

        prevThemeID = IDFinder.ThemeID;

        gameDB = GameHost.GameDB;

        mapData = new MapData();
    }

    public void Prepare()
    {
        int currentStageMapID = IDFinder.FindCurrentStageMapID();

        MapDB currentMapData = gameDB.MapDic[currentStageMapID];

        if (!needCreateNewMap(currentMapData))
        {
            return;
        }


        destroyPrevStageMap();

        createCurrentStageMapObject(currentMapData);


        prevStageMapType = currentMapData.Type;

        prevThemeID = IDFinder.ThemeID;
    }

    bool needCreateNewMap(MapDB mapData)
    {
        if (currentStageMapObj == null)
        {
            return true;
        }

        // Boss stages always rebuild, even with the same theme and map type.
        if (prevThemeID == IDFinder.ThemeID &&
            mapData.Type == prevStageMapType &&
            !UserProperty.IsBossStage)
        {
            return false;
        }

        return true;
    }



    void destroyPrevStageMap()
    {
        if (currentStageMapObj != null)
        {
            // Unity destroys the object at the end of the frame, while the field is reassigned to
            // the new map right after.
            Object.Destroy(currentStageMapObj);
        }
    }

    void createCurrentStageMapObject(MapDB mapData)
    {
        GameObject curStageMapPrefab = mapData.Prefab;

        currentStageMapObj = GameObjectCreator.Instantiate(curStageMapPrefab, curStageMapPrefab.transform.position, mapParentTransform);

        currentStageMapObj.transform.localScale = Vector3.one;

        Vector2 screenLeftBottomPos = GameHost.GameScreen.BattleOffsetLeftBottom;


        // Only x and y come from the screen corner; z becomes 0.
        currentStageMapObj.transform.position = new Vector3(screenLeftBottomPos.x, screenLeftBottomPos.y);



        if(UserProperty.IsBossStage && UserProperty.CurStageType == eStageType.MainBossStage)
        {
            // Looks up the clear record for the current stage; the warning effect plays only while
            // that boss is uncleared.
            BossClear clearInfo = UserProperty.BossClearInfos.FirstOrDefault(info => info.Stage == UserProperty.CurrentStage.Value);

            if(!clearInfo.IsClear)
            {
                BossWarningFXHandler warningFXHandler = currentStageMapObj.AddComponent<BossWarningFXHandler>();
                warningFXHandler.Initialize();
                warningFXHandler.DetectWarningFXPlay();
            }
        }
    }

    public void ListenToStageChangeEvent()
    {
        Prepare();
    }

    public void SetCurrentStageMapPos(Vector3 mapPos)
    {
        currentStageMapObj.transform.position = mapPos;
    }

    public void StartBossClearFX(System.Action stageChange)
    {
        // The clear firework needs a BossClearFXHandler on the map root; stageChange is handed on
        // for it to call.
        BossClearFXHandler bossClearFX = currentStageMapObj.GetComponent<BossClearFXHandler>();

        bossClearFX.StartClearFireWork(stageChange);
    }

    public eMapTheme GetCurrentStageMapTheme()
    {
        // The theme comes from the stage number alone, through MapData's range lookup.
        long tempCurrentStage = UserProperty.CurrentStage.Value;

        eMapTheme currentMapTheme = mapData.GetCurrentStageMapTheme(tempCurrentStage);
        return currentMapTheme;
    }
}
