using System.Collections;
using UnityEngine;

public class ProjectileMove_Parabolic : ProjectileMove
{
    public override IEnumerator ExecuteMove(ProjectileRes resInfo, ProjectileAttr attr)
    {
        Transform projectileTransform = attr.Player.transform;

        Vector3 prevPos = projectileTransform.position;
        // The flight ends at lane A's y, not at the target position.
        float target_Y = GameHost.BattleLaneHandler[eTroopLane.LaneA].y;

        float gravity = 9.8f;

        float spread = attr.Spread;
        // Power varies evenly within plus or minus Spread; Force 10 with Spread 2 gives 8 to 12.
        float power = attr.Force + ((UnityEngine.Random.value - .5f) * 2f * spread);

        Vector2 direction = attr.FireDir;

        // FireDir is not normalized here, so its length also scales the launch speed.
        Vector3 velocity = new Vector3(direction.x, direction.y, 0f) * power;

        // The last step may cross below lane A; the judge still runs at that position before the
        // loop exits.
        while (prevPos.y > target_Y)
        {
            // 물체가 떨어지는 방법을 물리적으로 정확하게 표현하려면 값이 무조건 빼지는게 아니라 점점 빠지는 방향성을 가져야한다.
            // 이렇게 하지 않으면 고정된 값이 계속 빠지기 때문에 쉽게 못먹는 경우가 생긴다.
            // 그래서 중력가속도로 1초뒤에 빼야하는 속도를 시간을 곱해 더 빠르게 감소시킨다.
            velocity.y = velocity.y - (gravity * Time.deltaTime);

            // 모든 물체는 velocity(속도)를 정보를 가지고 있다.
            // 원래 duration은 수명의 개념이다.
            projectileTransform.position = projectileTransform.position + velocity * Time.deltaTime;

            prevPos = projectileTransform.position;

            // 히트 판별
            if (resInfo.OnJudge.ExecuteJudge(resInfo, attr))
            {
                StartCoroutine(resInfo.OnPerform.ExecutePerform(resInfo, attr));
                didAttack = true;
                break;
            }
            else
            {
                didAttack = false;
            }
            
            yield return null;
        }

        if (didAttack == false)
        {
            attr.OnActFinish();
            attr.OnActFinish = () => { };
        }
    }
}
