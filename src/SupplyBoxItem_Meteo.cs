/*
 * The meteor box plays its open effects, then launches a meteor projectile. It falls at the X of
 * the right-most beast on the lane with index 3, and its affect range spans the battle width plus
 * a 10-unit border. The projectile object is created at that spawn point and aimed at the same
 * point, and it destroys its own GameObject when it dies.
 */
using System;
using UnityEngine;


public class SupplyBoxItem_Meteo : ISupplyBoxItem
{
    private Action<eSFX_Priority, string, FXDestroySelf, Vector3> playOpenFXAndSFX;
    private Transform supplyBoxTrans;
    private string strSoundName;
    private FXDestroySelf openFX;
    
    public void Initialize(SupplyBoxItemInfo _itemInfo)
    {
        supplyBoxTrans = _itemInfo.SupplyBoxTrans;
        strSoundName = _itemInfo.StrSoundName;
        openFX = _itemInfo.OpenFX;
        playOpenFXAndSFX = _itemInfo.PlayOpenFXAndSFX;
    }
    
    public void ExecuteItem() 
    {
        playOpenFXAndSFX(eSFX_Priority.Normal, strSoundName, openFX, supplyBoxTrans.position);

        Vector3 spawnPos = getSpawnPos();
        float borderDistance = 10.0f;


        ProjectileAttr projAttr = getProjectileAttr(true);
        // The target is the spawn point itself, so the meteor acts where it appears.
        projAttr.TargetPosition = spawnPos;
        // Example: a battle width of 40 gives an affect range of 50.
        projAttr.AffectRange = GameHost.GameScreen.BattleWorldWidth + borderDistance; 

        ProjectileRes res = GameHost.ProjectileResFactory[eProjectileType.SupplyBox_Meteor];

        var player = GameObjectCreator.Instantiate<ProjectilePlayer>(res.ProjectilePrefab.gameObject, spawnPos); 
        player.Initialize(res, projAttr);
        player.Play();
    }

    private Vector3 getSpawnPos()
    {
        //3번 라인에 전투존 가장 우측에 있는 몬스터 x값 기준으로 떨어트림.
        float xPos = 0;
        // The lane handler is indexed with 3, so the meteor lands at that lane's Y.
        Vector3 laneFourPos = GameHost.BattleLaneHandler[3];

        Beast[] beastsByRight = GameHost.BattleBeastGenerator.Finder.FindBeastOrderByDescRightSide;

        // When the finder returns null, x stays 0; otherwise the first entry of the descending
        // list is the right-most beast.
        if (beastsByRight != null)
        {
            Vector3 rightMostBeastPos = beastsByRight[0].transform.position;
            xPos = rightMostBeastPos.x;
        }

        return new Vector3 { x = xPos, y = laneFourPos.y, z = 0.0f };
    }

    /// <summary>
    /// When the flag is true, the attribute from GameDB gets a death callback that destroys the
    /// projectile player's GameObject. ExecuteItem always passes true.
    /// </summary>
    protected virtual ProjectileAttr getProjectileAttr(bool playAfterDestory = false)
    {
        ProjectileAttr attr = GameHost.GameDB.GetProjectileAttr(eProjectileType.SupplyBox_Meteor);

        // 외부에서 결정해주어야 할 사항
        if (playAfterDestory)
        {
            attr.OnProjectilePlayerDeath = (player) => { GameObject.Destroy(player.gameObject); };
        }

        return attr;
    }

}
