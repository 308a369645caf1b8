/*
 * Holds the camera priority data for main-stage behavior events. ScorePeriod pairs a behavior
 * state with a score, a period and a world position; BehaviorScore builds one table for zoom
 * states and one for camera-move states. BattleCameraDirector compares scores, so a higher or
 * equal score replaces the followed target at once and a lower one waits until the camera is idle;
 * BattleCameraZoomInOut reacts only to the state.
 */
using System.Collections.Generic;
using UnityEngine;

//MainStage 내에서 카메라 고려를 위한 Score와 Period
public class ScorePeriod
{
    public eBehaviorState State;

    /// <summary>
    /// Priority: in the director, equal move-event scores go through a direction tie rule.
    /// </summary>
    public int Score;

    /// <summary>
    /// Seconds added to Time.time when the director accepts the event.
    /// </summary>
    public float Period;

    // 카메라 이동 시 기준이 될 World 위치
    public Vector3 Position;

    public ScorePeriod(eBehaviorState state, int score, float period)
    {
        State = state;
        Score = score;
        Period = period;
    }

    /// <summary>
    /// Copies state, score and period but not Position, which stays Vector3.zero in the copy.
    /// </summary>
    public ScorePeriod(ScorePeriod scorePeriod)
    {
        State = scorePeriod.State;

        Score = scorePeriod.Score;

        Period = scorePeriod.Period;
    }
}

public class BehaviorScore
{
    // Score는 BehaviorState 기준으로 두어,
    // 검사 시, Perday가 줄어들었는지만 확인
    public Dictionary<eBehaviorState, ScorePeriod> ZoomInOutScorePeriods;

    public Dictionary<eBehaviorState, ScorePeriod> CameraMoveScorePeriods;

    int moveBehaviorScore;

    public BehaviorScore()
    {

    }

    public void Initialize()
    {
        // ZoomInOut
        {
            // Clearing empties the old dictionary before a new one replaces it, so any holder of
            // the old reference sees an empty table.
            if (ZoomInOutScorePeriods != null)
            {
                ZoomInOutScorePeriods.Clear();
            }


            // Zoom scores: a move zooms in at 50, an attack zooms out at 100, skills at 110 and a
            // boss at 120.
            ZoomInOutScorePeriods = new Dictionary<eBehaviorState, ScorePeriod>()
                                   {
                                       // 출발할 때 줌 아웃 할 필요는 없음
                                       { eBehaviorState.ToZoom_Move, new ScorePeriod(eBehaviorState.ToZoom_Move, 50 , 0.5f) },

                                       { eBehaviorState.ToZoom_Attack, new ScorePeriod(eBehaviorState.ToZoom_Attack, 100 , 1f) },

                                       { eBehaviorState.ToZoomOut_Boss, new ScorePeriod(eBehaviorState.ToZoomOut_Boss, 120 , 1f) },

                                       { eBehaviorState.ToZoomOut_Skill_Lethal_Slash, new ScorePeriod(eBehaviorState.ToZoomOut_Skill_Lethal_Slash, 110 , 1f) },
                                       { eBehaviorState.ToZoomOut_Skill_Conqueror_Whim, new ScorePeriod(eBehaviorState.ToZoomOut_Skill_Conqueror_Whim, 110 , 2.45f) }
                                   };
        }


        // CameraMove
        {
            if (CameraMoveScorePeriods != null)
            {
                CameraMoveScorePeriods.Clear();
            }

            // Move scores: spawn 11 and escape 10 rank lowest, close move 50 beats long move 49,
            // rush start 60 beats rush doing 59, attacks and skills sit at 90 to 99, and wreck
            // destruction tops at 100; e.g. a close move at 50 while a long attack at 92 is
            // followed waits until the camera is idle.
            CameraMoveScorePeriods = new Dictionary<eBehaviorState, ScorePeriod>()
                                   {
                                       { eBehaviorState.ToMove_Spawn, new ScorePeriod(eBehaviorState.ToMove_Spawn, 11 , 0.05f) },

                                        // 웨이브 몬스터 종류별 이동 스코어 차이는 별로 없음
                                        { eBehaviorState.ToMove_CloseMove, new ScorePeriod(eBehaviorState.ToMove_CloseMove, 50 , 0.3f) },
                                        { eBehaviorState.ToMove_LongMove, new ScorePeriod(eBehaviorState.ToMove_LongMove, 49 , 0.3f) },
                                        // 도망 상태는 나중에 이벤트 끝나고 카메라 옮기는 용도여서 큰 수치였는데,
                                        // 이벤트 끝난 후 옮기는 식으로 안 만듦
                                        { eBehaviorState.ToMove_Escape, new ScorePeriod(eBehaviorState.ToMove_Escape, 10 , 0f) },

                                       { eBehaviorState.ToMove_CloseAttack, new ScorePeriod(eBehaviorState.ToMove_CloseAttack, 91 , 2.8f) },
                                       { eBehaviorState.ToMove_LongAttack, new ScorePeriod(eBehaviorState.ToMove_LongAttack, 92 , 4.5f) },
                                       // 파괴한 후 몬스터보다도 높아서 몬스터에게 방해 됨
                                       // 파괴하는 경우는 0.05f * 20이 아니라 많이 파괴할 것 같으니 이벤트 끝나고 카메라 이동으로
                                       { eBehaviorState.ToMove_WreckDamage, new ScorePeriod(eBehaviorState.ToMove_WreckDamage, 90 , 3.5f) },
                                       { eBehaviorState.ToMove_Skill_Attack, new ScorePeriod(eBehaviorState.ToMove_Skill_Attack, 93 , 2.3f) },
                                       { eBehaviorState.ToMove_WreckDestroy, new ScorePeriod(eBehaviorState.ToMove_WreckDestroy, 100, 3.2f) },


                                       { eBehaviorState.ToMove_Skill_Rush_Start, new ScorePeriod(eBehaviorState.ToMove_Skill_Rush_Start, 60 , 1.75f) },
                                       { eBehaviorState.ToMove_Skill_Rush_Doing, new ScorePeriod(eBehaviorState.ToMove_Skill_Rush_Doing, 59 , 0.3f) },

                                       { eBehaviorState.ToMove_Skill_Lethal_Slash, new ScorePeriod(eBehaviorState.ToMove_Skill_Lethal_Slash, 99 , 1f) },
                                       { eBehaviorState.ToMove_Skill_Conqueror_Whim, new ScorePeriod(eBehaviorState.ToMove_Skill_Conqueror_Whim, 99 , 2.45f) }
                                   };
        }
    }
}
