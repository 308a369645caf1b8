/*
 * Pool of projectile players tied to one ProjectileRes, built either from a projectile type or
 * from a beast ID. The two-argument PopObj overloads take an instance, hook its death callback to
 * push it back here, initialize it and start it playing; the single-position overload only hands
 * out the object. ForcePushWholeProjectile makes every active child clear itself right away.
 */
using UnityEngine;

public class ProjectilePool : PositionObjectPool<ProjectilePlayer>
{
	public ProjectileRes ProjectileRes { get; private set; }

	public static ProjectilePool CreatePool(eProjectileType type, 
											string poolName, 
											Transform poolParentTrans, 
											short firstCnt, 
											short allocCnt)
	{	
		ProjectilePool pool = generatePool (poolName, poolParentTrans);

		ProjectileRes resInfo = GameHost.ProjectileResFactory [type];
		pool.Initialize (resInfo.ProjectilePrefab, firstCnt, allocCnt);
		pool.InitializeRes (resInfo);

		return pool;
	}

	public static ProjectilePool CreatePoolByBeastID(int beastID,
													 string poolName, 
													 Transform poolParentTrans, 
													 short firstCnt = 3, 
													 short allocCnt = 1)
	{
		eProjectileType type = GameHost.GameDB.GetProjectileTypeByBeastID(beastID);

		ProjectilePool pool = generatePool (poolName, poolParentTrans);

		ProjectileRes resInfo = GameHost.ProjectileResFactory.GetProjectileResByBeastID(type, beastID);

		ProjectileRes_Beast beastResInfo = resInfo as ProjectileRes_Beast;
		if (beastResInfo != null)
		{
			// The prefab and sound are set for the beast before pool.Initialize reads
			// ProjectilePrefab, so the pool is filled with that beast's model.
			beastResInfo.SetProjectilePrefabByBeastID (beastID);
			beastResInfo.SetSoundFileNameByBeastID (beastID);
		}

		pool.Initialize (resInfo.ProjectilePrefab, firstCnt, allocCnt);
		pool.InitializeRes (resInfo);

		return pool;
	}



	private static ProjectilePool generatePool(string poolName, Transform poolParentTrans)
	{
		GameObject resultObj = GameObjectCreator.MakeEmptyGameObject (poolName, poolParentTrans, Vector2.zero);
		ProjectilePool pool = resultObj.AddComponent<ProjectilePool> ();
		return pool;
	}

	public void InitializeRes(ProjectileRes resInfo)
	{
		this.ProjectileRes = resInfo;
	}

	public ProjectilePlayer PopObj(Vector3 vecProjectileSpawnPosition)
	{
		// Casting to Vector2 drops z; the returned player is neither initialized nor started.
		ProjectilePlayer projectile = base.PopObj((Vector2)vecProjectileSpawnPosition);
		return projectile;
	}

	public ProjectilePlayer PopObj(Vector2 spawnPos, ProjectileAttr attr)
	{
		return this.PopObj (spawnPos, this.ProjectileRes, attr);
	}

	public ProjectilePlayer PopObj(Vector2 spawnPos, ProjectileRes res, ProjectileAttr attr)
	{
		ProjectilePlayer projectile = base.PopObj (spawnPos);

		// Added rather than assigned, so any death handler already on attr still runs before the
		// push.
		attr.OnProjectilePlayerDeath += (ProjectilePlayer player) => {
			this.PushObj(player);
		};

		projectile.Initialize (res, attr);
		projectile.Play ();

		return projectile;
	}

	public void ForcePushWholeProjectile()
	{
		for (int i = 0; i < this.transform.childCount; i++)
		{
			Transform child = this.transform.GetChild (i);

			if (child.gameObject.activeSelf)
			{
				// forceClear is private on ProjectilePlayer, so it is reached by message name; it
				// cancels the pending timed clear and returns the projectile at once.
				child.SendMessage ("forceClear");
			}
		}
	}
}
