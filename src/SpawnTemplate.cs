/*
 * Collects SpawnUnit placements from up to five lane transforms and hands out a random-order
 * subset of them. Initialize must run first, because it fills the lane-keyed lists that every
 * count and selection reads. CreateRandomOrderSpawnUnits then picks a count, shuffles that many
 * indexes and maps them onto a flattened list of all lanes. Troop areas take the count from the
 * stage's troop count in GameHost.GameDB; other areas take it from half the total up to just under
 * it. The returned units are the existing scene components, not new instances.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Create wreck or troop by this template
/// </summary>
public class SpawnTemplate : MonoBehaviour
{
	/// <summary>
	/// Set wreck unit index
	/// </summary>
	public List<Transform> UnitOwnerLanes;
	/// <summary>
	/// Only keys 0 to 4 are created here, so a lane index above 4 has no list.
	/// </summary>
	public Dictionary<int, List<SpawnUnit>> SpawnUnitByLaneDic = new Dictionary<int, List<SpawnUnit>>()
	{
		{0, new List<SpawnUnit>() },
		{1, new List<SpawnUnit>() },
		{2, new List<SpawnUnit>() },
		{3, new List<SpawnUnit>() },
		{4, new List<SpawnUnit>() }
	};
	
	/// <summary>
	/// Builds a new flat list on every call, lane by lane in dictionary enumeration order;
	/// createSpawnUnits indexes into it.
	/// </summary>
	private List<SpawnUnit> spawnUnitsByAllLane
	{
		get
		{
			List<SpawnUnit> list = new List<SpawnUnit>();
			foreach( var kv in SpawnUnitByLaneDic )
			{
				for(int i = 0; i < kv.Value.Count; i++)
				{
					var unit = kv.Value[i];
					list.Add( unit );
				}
			}
			return list;
		}
	}

	public int TotalSpawnUnitCount
	{
		get
		{
			int count = 0;
			foreach ( var kv in SpawnUnitByLaneDic )
			{
				int spawnUnitCount = kv.Value.Count;
				count += spawnUnitCount;
			}
			return count;
		}
	}

    public void Initialize()
    {
        // UnitOwnerLanes may hold at most five entries, because lookups use the fixed keys 0 to 4
        // and a sixth lane would throw KeyNotFoundException. Calling Initialize again appends the
        // same units a second time.
        for( int laneIndex = 0; laneIndex < UnitOwnerLanes.Count; laneIndex++ )
        {
            Transform unitArea = UnitOwnerLanes[laneIndex];
            // By default this finds the component on the lane transform itself and on its active
            // children only.
            var spawnUnits = unitArea.GetComponentsInChildren<SpawnUnit>();
            var lineSpawnUnits = SpawnUnitByLaneDic[laneIndex];

			foreach ( var spawnObj in spawnUnits )
            {
                spawnObj.OwnerLane = laneIndex;
                lineSpawnUnits.Add(spawnObj);
            }
        }
    }

    /// <summary>
    /// 스테이지에 적합한 엔티티를 생성합니다. Create the entity optimized for stage. 
    /// </summary>
    public List<SpawnUnit> CreateRandomOrderSpawnUnits( long stage, eSpawnArea where )
    {
        int createCount = getSpawnUnitCreateCount( stage, where );
        int[] randomIndexes = this.createRandomIndexes( createCount );
        List<SpawnUnit> spawnUnits = createSpawnUnits( randomIndexes, createCount );
        return spawnUnits;
    }

    private int getSpawnUnitCreateCount( long stage, eSpawnArea where )
    {
        int createCounnt = 0;

        // Troop areas: with total 50 and relevant 80, maxCount is 50 and Random.Range(0, 5) yields
        // 0 to 4, so 46 to 50 units. Below 10, the cut truncates to 0 and all maxCount units are
        // used.
        if ( where == eSpawnArea.FrontTroop || where == eSpawnArea.BehindTroop )
        {
            int relevantTroopCount = GameHost.GameDB.GetRelevantTroopCount( stage, where );
            int maxCount = Mathf.Min( TotalSpawnUnitCount, relevantTroopCount );
            createCounnt = maxCount - Random.Range( 0, (int)( maxCount * 0.1 ) );
        }
        else
        {
            // Other areas: integer Random.Range excludes its max, so a total of 20 yields 10 to 19
            // and never the full set; a total of 0 or 1 yields 0.
            int SpawnCount = TotalSpawnUnitCount;
            int half = SpawnCount / 2;
            createCounnt = Random.Range( half, SpawnCount );            
        }

        return createCounnt;

    }

    private int[] createRandomIndexes( int createCount )
    {
        // Only 0 to createCount-1 are shuffled, so the chosen units are always the first
        // createCount entries of the flattened list; only their order is random. Each slot swaps
        // with a random slot anywhere in the array.
        int[] indexes = Enumerable.Range( 0, createCount ).ToArray();

        for ( int i = 0; i < indexes.Length; i++ )
        {
            int randomIndex = Random.Range( 0, indexes.Length );

			int temp = indexes[i];
			indexes[i] = indexes[randomIndex];
			indexes[randomIndex] = temp;
		}

        return indexes;
    }

    /// <summary>
    /// Every index is below createCount, and createCount never exceeds TotalSpawnUnitCount, so
    /// units[index] stays in range.
    /// </summary>
    private List<SpawnUnit> createSpawnUnits( int[] unitIndexes, int createCount )
    {
        List<SpawnUnit> units = this.spawnUnitsByAllLane;
        List<SpawnUnit> spawnUnits = new List<SpawnUnit>( createCount );

        for ( int i = 0; i < createCount; i++ )
        {
            int index = unitIndexes[i];
            var unit = units[index];
            spawnUnits.Add( unit );
        }

        return spawnUnits;
    }
}
