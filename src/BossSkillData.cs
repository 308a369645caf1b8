using UnityEngine;

/// <summary>
/// Timing, sound and hit effect for one boss skill. SkillType and AnimationName stay unset until
/// BossSkillDataManager.Initialize fills them.
/// </summary>
public class BossSkillData
{
    #region 생성자 & 소멸자
    public BossSkillData( 
        float fBeforeDelay,//시전 전 딜레이.
        float fInterval,//시전 스킬 간격.
        float fAfterDelay,//시전 후 딜레이
        string strSFX,//사운드.
        FXDestroySelf kFX )
    {
        BeforeDelay = fBeforeDelay;
        Interval = fInterval;
        AfterDelay = fAfterDelay;
        SFX = strSFX;
        // Only the effect's GameObject is kept, so a null kFX throws here.
        HitFXObject = kFX.gameObject;
    }
    #endregion

    #region 프로퍼티
    public EBossSkillType SkillType { get; set; }//스킬 타입.
    public float BeforeDelay { get; private set; }//시전 전 딜레이.
    public float Interval { get; private set; }//시전 스킬 간격.
    public float AfterDelay { get; private set; }//시전 후 딜레이
    public GameObject HitFXObject { get; set; }//히트 이펙트 오브젝트.
    public string SFX { get; set; }//사운드.
    public string AnimationName { get; set; }//애니메이션 이름.
    #endregion
}
