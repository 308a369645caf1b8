/// <summary>
/// Computes the target stage for a stage change and clamps it to 1..2000. Clear moves forward one
/// stage and clear fail moves back one. Jumps move by 200-stage periods, and the cheats add 10 or
/// 100. Every other type keeps the current stage.
/// </summary>
public static class StageChangeInfo
{
    public const long FIRST_STAGE_NUMBER = 1;
    public const long LAST_STAGE_NUMBER = 2000;
    public const long STAGE_JUMP_PERIOD = 200;

    public static StageChangeData GetChangeStageNumber(eStageChangeType stageChangeType)
    {
        long curStage = UserProperty.CurrentStage.Value;
        long targetStage = curStage;

        switch (stageChangeType)
        {
            case eStageChangeType.Clear:
                targetStage = curStage + 1;
                break;
            case eStageChangeType.ClearFail:
                targetStage = curStage - 1;
                break;
            case eStageChangeType.JumpForward:
                // Forward lands on the first stage of the next period: stage 350 gives 201 + 200 =
                // 401.
                targetStage = GetPeriodFirstStage(curStage) + STAGE_JUMP_PERIOD;
                break;
            case eStageChangeType.JumpBackward:
                targetStage = GetPeriodFirstStage(curStage);
                // Backward from inside a period goes to that period's first stage, and from its
                // first stage to the previous period's first stage: 350 gives 201, 201 gives 1.
                if (targetStage == curStage) targetStage -= STAGE_JUMP_PERIOD;
                break;
            case eStageChangeType.CheatAdd10Stage:
                targetStage = curStage + 10;
                break;
            case eStageChangeType.CheatAdd100Stage:
                targetStage = curStage + 100;
                break;
        }

        if (targetStage < FIRST_STAGE_NUMBER) targetStage = FIRST_STAGE_NUMBER;
        // The clamp keeps 2000 + 1 at 2000, and 1 - 1 at 1.
        if (targetStage > LAST_STAGE_NUMBER) targetStage = LAST_STAGE_NUMBER;

        return new StageChangeData(stageChangeType, targetStage);
    }

    /// <summary> 스테이지가 속한 구간(200 스테이지 단위)의 첫 스테이지 </summary>
    public static long GetPeriodFirstStage(long stage)
    {
        // Integer division rounds down to the period start: 200 gives (199 / 200) * 200 + 1 = 1,
        // and 201 gives 201.
        return ((stage - 1) / STAGE_JUMP_PERIOD) * STAGE_JUMP_PERIOD + 1;
    }
}
