using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lazily built singleton holding a fixed table from boss ID to a second table, which maps skill
/// type (cast to int) to that skill's data.
/// </summary>
public class BossSkillDataManager
{
    private static BossSkillDataManager m_Instance = null;

    //보스 ID별 스킬 셋트 정보.
    private Dictionary<int,Dictionary<int,BossSkillData>> m_dicBossSkillData = null;

    #region 생성자 & 소멸자
    public BossSkillDataManager()
    {
        // Building this table reads App.Instance.FXElements, so the manager can only be created
        // once App.Instance and its FX elements exist. Every inner key is an EBossSkillType cast
        // to int, which Initialize casts back.
        m_dicBossSkillData = new Dictionary<int, Dictionary<int, BossSkillData>>
         {
              
            //그린 라이트.
              { 4108301, new Dictionary<int, BossSkillData>{
                        {
                            //클라이언트 스킬 정보 1. 주먹으로 위에서 밑으로 찍음.
                            (int)EBossSkillType.Attack_A, new BossSkillData(
                            fBeforeDelay:1.0f,
                            fInterval:0.2f,
                            fAfterDelay:1.0f,
                            strSFX:"Boss_1600_Attack_1", 
                            kFX:App.Instance.FXElements.BossGreenLightHit1FX)}//타격 이펙트.
                        //클라이언트 스킬 정보 2. 주먹으로 하늘을 찌름.
                        ,{
                            (int)EBossSkillType.Attack_B, new BossSkillData(
                            fBeforeDelay:1.5f,
                            fInterval:0.25f,
                            fAfterDelay:2.0f,
                            strSFX:"Boss_1600_Attack_2", 
                            kFX:App.Instance.FXElements.BossGreenLightHit2FX)}//타격 이펙트.
                    }
                  },
             //이블 킹
             { 4109301, new Dictionary<int, BossSkillData>{
                        {
                            //클라이언트 스킬 정보 1. 주먹으로 위에서 밑으로 찍음.
                            (int)EBossSkillType.Attack_A, new BossSkillData(
                            fBeforeDelay:1.0f,
                            fInterval:0.24f,
                            fAfterDelay:0.6f,
                            strSFX:"Boss_1800_Attack_1", 
                            kFX:App.Instance.FXElements.BossEvilKingHit1FX)}//타격 이펙트.
                         //클라이언트 스킬 정보 2. 주먹으로 하늘을 찌름.
                         ,{
                            (int)EBossSkillType.Attack_B, new BossSkillData(
                            fBeforeDelay:1.0f,
                            fInterval:0.21f,
                            fAfterDelay:0.9f,
                            strSFX:"Boss_1800_Attack_2", 
                            kFX:App.Instance.FXElements.BossEvilKingHit2FX)}//타격 이펙트.
                    }
                  },
              //라스트 보스.
                { 4100301, new Dictionary<int, BossSkillData>{
                        {
                            //클라이언트 스킬 정보 1. 주먹으로 위에서 밑으로 찍음.
                            (int)EBossSkillType.Attack_A, new BossSkillData(
                            fBeforeDelay:1.2f,
                            fInterval:0.26f,
                            fAfterDelay:0.7f,
                            strSFX:"Boss_2000_Attack_1", 
                            kFX:App.Instance.FXElements.BossLastHit1FX)}//타격 이펙트.
                         //클라이언트 스킬 정보 2. 주먹으로 하늘을 찌름.
                         ,{
                            (int)EBossSkillType.Attack_B, new BossSkillData(
                            fBeforeDelay:1.5f,
                            fInterval:0.45f,
                            fAfterDelay:2.0f,
                            strSFX:"Boss_2000_Attack_2", 
                            kFX:App.Instance.FXElements.BossLastHit2FX)}//타격 이펙트.
                    }
                  },
              
         };
    }
    #endregion

    #region 프로퍼티
    //보스 스킬 매니저.
    public static BossSkillDataManager Instance
    {
        get 
        {
            // Initialize runs only on this path. A manager made with the public constructor has no
            // SkillType or AnimationName until Initialize is called on it.
            if(null == m_Instance)     
            {
                m_Instance = new BossSkillDataManager();
                m_Instance.Initialize();
            }
            return m_Instance;
        }
    }
    #endregion

    #region 멤버함수
    //보스 스킬 초기화.    
    public void Initialize()
    {
        // Copies each key into its data so a skill knows its own type, and reuses the enum name as
        // the animation name. For example, Attack_A gets AnimationName "Attack_A". Running this
        // again gives the same result.
        BossSkillData currBossData = null;
        var enumSkillType = EBossSkillType.Attack_A;
        foreach (var bossSkillSetOne in m_dicBossSkillData)
        {
            foreach (var oneSkillData in bossSkillSetOne.Value)
            {
                currBossData = oneSkillData.Value;
                enumSkillType = (EBossSkillType)oneSkillData.Key;
                currBossData.SkillType = enumSkillType;
                currBossData.AnimationName = enumSkillType.ToString();
            }//foreach (var oneSkillData in bossSkillSetOne.Value)
        }//foreach (var bossSkillSetOne in m_dicBossSkillData)
    }//public void Initialize()

    //보스 스킬셋 데이타 얻어옴.
    public Dictionary<int, BossSkillData> GetSkillDataSet(int nBossID)
    {
        // An unknown boss ID throws KeyNotFoundException. The returned dictionary is the shared
        // table itself, so changes to it affect every caller.
        return m_dicBossSkillData[nBossID];
    }//public Dictionary<int, BossSkillData> GetSkillDataSet(int nBossID)
    #endregion
}
