/*
 * Moves the camera along x toward positions reported by behavior events, letting a higher-scored
 * event claim the camera over lower ones. ListenToBehaviorState picks the target and starts the
 * moveCam coroutine, which eases and accelerates the camera until it is close, while isMoving
 * keeps a second coroutine from starting. ListenToStageChangeEvent clears the score and state and
 * snaps the camera to the stage start x.
 */
using System.Collections;
using UnityEngine;

public class BattleCameraDirector : MonoBehaviour
{
    // 빌런을 카메라에 담기 위함
    [HideInInspector]
    public Beast TargetBeast;




    BattleCameraZoomInOut battleCamZoomInOut;


    Transform cameraTrans;

    Vector3 targetPosition;

    float protectTime;

    /// <summary>
    /// Score of the event that owns the camera; an event with a lower score can only take over
    /// while the camera is idle.
    /// </summary>
    int curBehaviorScore;

    /// <summary>
    /// Direction of the current move, +1 for right and -1 for left, set when each move starts.
    /// </summary>
    float currentVector = 1;

    float moveSpeed;

    float accel;


    bool isMoving;



    void Start()
    {
        cameraTrans = transform;

        setPositionAtStageStart();
    }

    public void ListenToBehaviorState(ScorePeriod scorePeriod)
    {
        // Zoom events are ignored here and never change the target or the score.
        if(scorePeriod.State == eBehaviorState.ToZoom_Move ||
           scorePeriod.State == eBehaviorState.ToZoom_Attack ||
           scorePeriod.State == eBehaviorState.ToZoomOut_Boss ||
           scorePeriod.State == eBehaviorState.ToZoomOut_Skill_Lethal_Slash ||
           scorePeriod.State == eBehaviorState.ToZoomOut_Skill_Conqueror_Whim)
        {
            return;
        }

        bool isMove = (scorePeriod.State == eBehaviorState.ToMove_CloseMove ||
                          scorePeriod.State == eBehaviorState.ToMove_LongMove ||
                          scorePeriod.State == eBehaviorState.ToMove_Skill_Rush_Doing
                          );




        // Equal scores also win, so the latest event of the same priority normally replaces the
        // target.
        if (scorePeriod.Score >= curBehaviorScore)
        {
            // 이동이 아니면 가속을 리셋
            if(!isMove)
            {
                moveSpeed = 0;
                accel = 0;
            }
            else if (scorePeriod.Score == curBehaviorScore)
            {
                // Is the new event to the right of the camera? If the current move is not
                // rightward with this event also to the right, the old target is kept and only a
                // stalled camera is restarted.
                bool isBeastMovingLeftToRight = (scorePeriod.Position.x - transform.position.x) > 0;

                // 두 이벤트가 충돌했을 때, 카메라는 도주 방향 쪽을 추적해야 함
                if (!(currentVector > 0 && isBeastMovingLeftToRight))
                {
                    if(!isMoving)
                    {
                        StartCoroutine(moveCam());
                    }

                    return;
                }
            }

            protectTime = Time.time + scorePeriod.Period;

            targetPosition = scorePeriod.Position;

            curBehaviorScore = scorePeriod.Score;

            if (!isMoving)
            {
                StartCoroutine(moveCam());
            }
        }
        else
        {
            // 큰 스코어 이벤트가 당장 끝났을 경우... 이건 위치 갱신을 해줘도 뭔 의미가 있을까?
            if (!isMoving)
            {
                // 이동이 아니면 가속을 리셋
                if (!isMove)
                {
                    moveSpeed = 0;
                    accel = 0;
                }

                // A lower-scored event is accepted only when the camera is not moving.
                protectTime = Time.time + scorePeriod.Period;

                targetPosition = scorePeriod.Position;

                curBehaviorScore = scorePeriod.Score;

                StartCoroutine(moveCam());
            }
        }
    }

    IEnumerator moveCam()
    {
        isMoving = true;

        Vector3 targetPosition_ = transform.position;

        // 가야 할 정도 (x만 다룰 것임)
        float targetMovingLength = Mathf.Abs(this.targetPosition.x - targetPosition_.x);

        // The direction is fixed at the start, so a target changed during the move does not update
        // currentVector.
        currentVector = ((this.targetPosition.x - targetPosition_.x) > 0) ? 1 : -1;

        // 2.5배속까지만 진행하자
        float limitMoveSpeed = 2.5f * Time.timeScale;

        // Stops once the remaining gap is no larger than one frame's scaled delta, e.g. 0.02 at 50
        // fps and time scale 1.
        while (targetMovingLength > Time.deltaTime * Time.timeScale)
        {
            // accel grows by 0.15 per second and is added to moveSpeed each frame, so speed rises
            // faster and faster up to the cap.
            accel += Time.deltaTime * 0.15f;
            moveSpeed += accel;

            moveSpeed = Mathf.Min(limitMoveSpeed, moveSpeed);


            targetPosition_ = transform.position;

            // Lerp covers deltaTime*moveSpeed of the remaining gap each frame, e.g. 0.02*2.5 = 5%
            // at full speed, so the camera slows as it nears the target.
            float newPosX = Mathf.Lerp(targetPosition_.x, this.targetPosition.x, Time.deltaTime * moveSpeed);
            targetPosition_.x = newPosX;

            // A step that would take x below 0 ends the move without applying it.
            if (targetPosition_.x < 0)
            {
                isMoving = false;

                yield break;
            }


            transform.position = targetPosition_;

            targetMovingLength = Mathf.Abs(this.targetPosition.x - targetPosition_.x);

            yield return null;
        }

        moveSpeed = 0;
        accel = 0;

        isMoving = false;
    }

    public void ListenToStageChangeEvent()
    {
        protectTime = 0;
        moveSpeed = 0;

        targetPosition = Vector3.zero;
        targetPosition.z = transform.position.z;

        // -1 lets any event scored 0 or more win the next comparison.
        curBehaviorScore = -1;

        setPositionAtStageStart();

        // Stopping the coroutine skips its own reset, so isMoving is cleared right after.
        StopAllCoroutines();
        isMoving = false;
    }

    public float GetStageStartPositionX()
    {
        return 0f;
    }

    void setPositionAtStageStart()
    {
        if(cameraTrans == null)
        {
            return;
        }

        Vector3 startPosition = cameraTrans.position;
        startPosition.x = GetStageStartPositionX();
        cameraTrans.position = startPosition;
    }
}
