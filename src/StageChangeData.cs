/*
 * Holds a stage-change type and target stage number, both set once by the constructor and
 * read-only afterwards.
 */
using UnityEngine;

public class StageChangeData
{
    public StageChangeData(eStageChangeType stageChangeType, long targetStageNumber)
    {
        StageChangeType = stageChangeType;
        TargetStageNumber = targetStageNumber;
    }

    public eStageChangeType StageChangeType { get; private set; }

    public long TargetStageNumber { get; private set; }
}
