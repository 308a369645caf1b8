using System.Collections.Generic;

public class MapData
{
    // 맵 테마는 순서대로 배치 되어 있으니 이 리스트안에 순서대로 배치한다
    List<MapInfo> mapInfos;

    public MapData()
    {
        // The themes must stay in ascending order of their enum values, because the lookup stops
        // at the first match.
        mapInfos = new List<MapInfo>()
        {
            new MapInfo(eMapTheme.Earth),
            new MapInfo(eMapTheme.Universe),
            new MapInfo(eMapTheme.Space),
            new MapInfo(eMapTheme.Evil)
        };
    }

    /// <summary>
    /// Each theme's enum value is the last stage it covers. For example, if Earth were 100, stage
    /// 100 gives Earth and stage 101 moves to the next theme. Stages past the last value fall back
    /// to Earth.
    /// </summary>
    public eMapTheme GetCurrentStageMapTheme(long curStage)
    {
        MapInfo mapInfo = null;
        eMapTheme returnMapTheme = eMapTheme.Earth;

        // eMapTheme에 선언된 번호가 스테이지의 범위를 나타냄
        // 이전 번호보다 큰 값이라면 이전 eMapTheme의 범위를 넘어섰단 뜻
        for (int i = 0, cnt = mapInfos.Count; i < cnt; i++)
        {
            mapInfo = mapInfos[i];

            int stageMapRange = (int)mapInfo.Theme;

            if (curStage <= stageMapRange)
            {
                returnMapTheme = mapInfo.Theme;

                break;
            }
        }

        return returnMapTheme;
    }
}

public class MapInfo
{
    public MapInfo(eMapTheme theme)
    {
        this.Theme = theme;
    }

    public eMapTheme Theme { get; private set; }
}
