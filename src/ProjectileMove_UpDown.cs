/*
 * Flies the player straight up at Force until y reaches 70. It then picks a descent x near the
 * launch x, flips the transform, and drops toward the y of lane 2, judging a hit each frame. A
 * stage change, no living beast, or a null beast list ends the act early through forceActFinish. A
 * hit hands finishing to the perform; a descent that ends without a hit starts ExtraExecutePerform
 * instead of finishing here.
 */
using System.Collections;
using UnityEngine;

public class ProjectileMove_UpDown : ProjectileMove {
    const float STEP_HEIGHT = 70f;
    public override IEnumerator ExecuteMove(ProjectileRes resInfo, ProjectileAttr attr) {
        var tr = attr.Player.transform;
        var force = attr.Force;
        // The climb only changes y, so this captured x is the launch x used by both ranges below.
        var curPos = tr.position;
        var isAttack = false;
        var stepHeight = STEP_HEIGHT;
        var velocity = Vector3.up * force;

        while(true) {
            // 일정 타일 도달했는지
            var cur = tr.position;
            if (cur.y >= stepHeight) {
                break;
            }

            tr.position += velocity * Time.deltaTime;
            yield return null;
        }

        // 파괴 스테이지로 넘어가는 경우
        if (GameHost.IsStageChanging) {
            forceActFinish(attr);
            yield break;
        }            

        // 비스트가 없는 경우
        if (!isAliveBeast()) {
            forceActFinish(attr);
            yield break;
        }

        // 비스트 찾기
        var range = RangeCreator.GetRangeX(eRangePivot.Left, curPos.x, 30f);
        var beasts = GameHost.BattleBeastGenerator.Finder.FindBeastsInRange(range.StartX, range.EndX);

        if (beasts == null) {
            forceActFinish(attr);
            yield break;
        }

        // 비스트 중 랜덤으로 골라 하강시작 위치 잡기
        var beast = beasts[Random.Range(0, beasts.Length)];
        // About half the time the descent x is random inside a range whose start is moved 6.5
        // below the launch x and whose length is cut from 30 to 23.5. Otherwise it is the chosen
        // beast's x.
        var isRotatePosition = Random.value > 0.5f ? true : false;
        var nextPosition = Vector3.zero;
        nextPosition.y = GameHost.BattleLaneHandler[2].y;

        if (isRotatePosition) {
            var offset = 6.5f;
            var rCenter = RangeCreator.GetRangeX(eRangePivot.Left, curPos.x-offset, 30f-offset);
            nextPosition.x = Random.Range(rCenter.StartX, rCenter.EndX);
        }
        else {
            nextPosition.x = beast.transform.position.x;
        }

        var curTr = tr.position;
        curTr.x = nextPosition.x;
        // The transform is turned 180 degrees about its x axis for the descent. Only x is moved; y
        // stays at the climb height.
        tr.Rotate(180, 0, 0);
        tr.position = curTr;           
        velocity = Vector3.down * force;            

        // 위치까지 하강
        while (true) {   
            if (tr.position.y <= nextPosition.y) {
                break;
            }

            yield return null;  

            tr.position += velocity * Time.deltaTime;   

            if (resInfo.OnJudge.ExecuteJudge(resInfo, attr)) {          
                isAttack = true;
                StartCoroutine(resInfo.OnPerform.ExecutePerform(resInfo, attr));
                break;
            }
            else {
                isAttack = false;
                // A stage change stops the descent early, and the check after the loop then
                // finishes the act.
                if (GameHost.IsStageChanging) {
                    break;
                }
            }   
        }


        // 공격판정 발동 되지 않았고, 맵이동이 발생하지 아니한 경우
        if (GameHost.IsStageChanging) {
            forceActFinish(attr);
        }
        else if (!isAttack) {
            StartCoroutine(resInfo.OnPerform.ExtraExecutePerform(resInfo, attr));
        }            
    }

    void forceActFinish(ProjectileAttr attr) {
        attr.OnActFinish();
        attr.OnActFinish = ()=>{};
    }

    bool isAliveBeast() {
        var beast = GameHost.BattleBeastGenerator.Finder.FindAliveBeast;
        if (beast == null) {
            return false;
        }

        return true;
    }
}
