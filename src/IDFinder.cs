/*
 * Picks database ids for the current stage. The theme comes from the stage number, and the map
 * type comes from the stage's place in its period or from its boss. Boss, map, wreck, bollard,
 * prob and troop ids are then matched against these. The filters keep ids of the current map type
 * or AnyWhere. Among those, ids whose theme digits match the current theme are preferred, with the
 * whole filtered list used when none match. Every method reads UserProperty and GameHost.GameDB.
 */
using System.Collections.Generic;
using System.Linq;

// Ids read as kind(2) theme(2) map type(1) serial(2): boss 4101301 is theme 01, map type 3 (City).
public static class IDFinder
{
    const int StagesPerTheme = 200;
    const int ThemeCount = 10;

    public static long ThemeID
    {
        get { return findTheme(UserProperty.CurrentStage.Value); }
    }

    public static int FindCurrentStageBossID(long stage)
    {
        int mainBossID = GameHost.GameDB.BossKeyIDList[findTheme(stage) - 1];
        // A stage that is a multiple of 200 uses the theme's main boss, and any other stage uses
        // the next id: stage 400 gives theme 2's key, stage 390 that key + 1.
        return stage % StagesPerTheme == 0 ? mainBossID : mainBossID + 1;
    }

    public static int FindCurrentStageMapID()
    {
        Dictionary<int, MapDB> maps = GameHost.GameDB.MapDic;
        if (UserProperty.IsBossStage)
        {
            int bossID = FindCurrentStageBossID(UserProperty.CurrentStage.Value);
            // A boss stage uses the boss id itself as the map id when the map table has it;
            // otherwise a Boss-type map is picked.
            if (maps.ContainsKey(bossID)) return bossID;
        }

        eMapType type = UserProperty.IsBossStage ? eMapType.Boss : currentMapType;
        // First throws when no map of this type exists at all.
        return pickCurrentTheme(maps.Keys.Where(id => maps[id].Type == type)).First();
    }

    public static int[] FindCurrentStageWreckIDs()
    {
        return pickCurrentMapType(GameHost.GameDB.WreckDic.Keys).ToArray();
    }

    public static int[] FindCurrentStageBollardIDs()
    {
        return pickCurrentMapType(GameHost.GameDB.BollardDic.Keys).ToArray();
    }

    public static int[] FindCurrentStageProbIDs()
    {
        return pickCurrentMapType(GameHost.GameDB.ProbDic.Keys).ToArray();
    }

    public static List<int> FindRockTypeWreckIDs()
    {
        GameData db = GameHost.GameDB;
        // Rock wrecks are every wreck whose id maps to the Field type, across all themes.
        return db.WreckDic.Keys.Where(id => db.GetMapTypeById(id) == eMapType.Field).ToList();
    }

    public static List<int> FindCurrentStageTroopIDsByRole(eTroopRole role)
    {
        eMapType type = currentMapType;
        Dictionary<int, TroopDB> troops = GameHost.GameDB.TroopDBDic;

        return pickCurrentTheme(troops.Keys.Where(id =>
        {
            TroopDB troop = troops[id];
            // A troop of the requested role qualifies when its coverage lists the current map type
            // or AnyWhere.
            return troop.IsSameRole(role) && (troop.CoverageRegion.Contains(type) || troop.CoverageRegion.Contains(eMapType.AnyWhere));
        })).ToList();
    }

    private static int findTheme(long stage)
    {
        // Stages 1 to 200 are theme 1 and 201 to 400 theme 2; the result is clamped to 1..10, so
        // stage 2001 gives 10 and stage 0 gives 1.
        long theme = (stage - 1) / StagesPerTheme + 1;
        return (int)System.Math.Max(1, System.Math.Min(ThemeCount, theme));
    }

    // Within each period of 10 stages the road runs: field, city gate, city, leaving the city.
    private static eMapType currentMapType
    {
        get
        {
            long stage = UserProperty.CurrentStage.Value;
            if (UserProperty.IsBossStage)
            {
                return GameHost.GameDB.GetMapTypeById(FindCurrentStageBossID(stage));
            }

            // Remainders 1 to 3 are Field, 4 is EnterCity, 5 and up are City, and 0, the period's
            // last stage, is LeaveCity.
            long period = stage % GameHost.STAGE_PERIOD;
            if (period == 0) return eMapType.LeaveCity;
            if (period <= 3) return eMapType.Field;
            if (period == 4) return eMapType.EnterCity;
            return eMapType.City;
        }
    }

    private static IEnumerable<int> pickCurrentMapType(IEnumerable<int> ids)
    {
        GameData db = GameHost.GameDB;
        eMapType type = currentMapType;
        return pickCurrentTheme(ids.Where(id =>
        {
            eMapType idType = db.GetMapTypeById(id);
            return idType == type || idType == eMapType.AnyWhere;
        }));
    }

    private static List<int> pickCurrentTheme(IEnumerable<int> ids)
    {
        int themeCode = (int)(ThemeID % ThemeCount);
        List<int> all = ids.ToList();
        // id / 1000 % 100 takes the two theme digits: 4101301 / 1000 = 4101, and 4101 % 100 = 1.
        List<int> themed = all.Where(id => id / 1000 % 100 == themeCode).ToList();
        // When no id has the current theme, all filtered ids are kept.
        return themed.Count > 0 ? themed : all;
    }
}
