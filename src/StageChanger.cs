/*
 * Decides, after a battle event, whether and how the stage should change, then announces the
 * change and asks GameHost to perform it after a real-time pause. CheckStageChange starts a
 * coroutine that maps the eBattleStageState to an eStageChangeType and a delay. It then broadcasts
 * the type, waits, and calls GameHost.StageChange. A main boss stage not yet cleared goes through
 * the map's boss-clear effect first, and that effect's finish callback resumes the change.
 * Initialize must run before any check because the checks read the cached generators;
 * OnStageChangingCurtain separately runs the curtain close and open around caller callbacks.
 */
using UnityEngine;
using System.Collections;

public class StageChanger : MonoBehaviour
{
	private BattleWreckGenerator wreckGenerator;
	private BattleMapGenerator mapGenerator;
	private BattleBeastFinder beastFinder;

    /// <summary>
    /// A main boss clear on this stage number uses the longer 1.7 s delay instead of 1.2 s.
    /// </summary>
    private readonly int LAST_STAGE_NUMBER = 2000;

	private Broadcaster<eStageChangeType>.MIC onWholeWreckDeathMIC = new Broadcaster<eStageChangeType>.MIC();
	/// <summary>
	/// Listeners receive every change type other than None, not only wreck deaths, and they hear it
	/// before the stage actually changes.
	/// </summary>
	public Broadcaster<eStageChangeType> OnWholeWreckDeathBraodcaster { get { return onWholeWreckDeathMIC.Broadcaster; } }

	/// <summary>
	/// Caches generators from GameHost; the checks use these, so call this before CheckStageChange.
	/// </summary>
	public void Initialize()
	{
		wreckGenerator = GameHost.BattleWreckGenerator;
		mapGenerator = GameHost.BattleMapGenerator;
		beastFinder = GameHost.BattleBeastGenerator.Finder;
	}
	  
    /// <summary>
    /// Each call starts its own coroutine, so two calls close together can each reach
    /// GameHost.StageChange.
    /// </summary>
    public void CheckStageChange( eBattleStageState battleStageState, float checkDelayTime = 0 )
	{
		StartCoroutine( checkStageChange( battleStageState, checkDelayTime ) );
	}

	private IEnumerator checkStageChange( eBattleStageState battleStageState, float checkDelayTime )
	{
		eStageChangeType stageChangeType = eStageChangeType.None;
        // Stage type and number are read before the optional delay, so the decision uses the
        // values current when the check was requested.
        eStageType curStageType = UserProperty.CurStageType;
        long curStageNumber = UserProperty.CurrentStage.Value;
        // Despite its name, this is a delay in real seconds passed to stageChangeWithDelayTime,
        // not a Time.timeScale value; 0 means no wait.
        float gameTimeScale = 0;

		if (checkDelayTime > 0)
		{
			// WaitForSecondsRealtime ignores Time.timeScale, so the check still runs while the
			// game is paused or slowed.
			yield return new WaitForSecondsRealtime(checkDelayTime);
		}

		switch (battleStageState)
		{
			case eBattleStageState.WreckDeath:
				// Nothing changes until every wreck is dead; if some wrecks are still alive, the
				// result stays None.
				bool isAllDeath = wreckGenerator.IsAllDeath();

				if (!isAllDeath)
				{
					stageChangeType = eStageChangeType.None;
				}
				else
				{
					stageChangeType = eStageChangeType.Clear;

                    if ( curStageType == eStageType.MainBossStage )
                    {
                        // If IsClear is true, the boss-clear effect is skipped and the change goes
                        // ahead directly: stage 2000 waits 1.7 s, and any other main boss stage
                        // waits 1.2 s.
                        var bossClearInfo = UserProperty.GetCurStageBeforeBossClearInfo;
                        if ( bossClearInfo.IsClear )
                        {
                            gameTimeScale = ( curStageNumber == LAST_STAGE_NUMBER ) ? 1.7f : 1.2f;
                        }
                        else
                        {
                            // Not yet cleared: the map plays the boss-clear effect and this
                            // coroutine ends here; listenToBossClearFXFinishEvent later issues the
                            // Clear change with a 0.5 s delay.
                            mapGenerator.StartBossClearFX( listenToBossClearFXFinishEvent );
                            yield break;
                        }
                    }                    
                    else if ( curStageType == eStageType.SubBossStage )
                        gameTimeScale = 1.7f;
                    else
                        gameTimeScale = 1.2f;
                    
				}				
				break;

            // Clears without checking wrecks, using the longer 1.7 s delay.
            case eBattleStageState.LastBossDeath:
                stageChangeType = eStageChangeType.Clear;
                gameTimeScale = 1.7f;				
				break;

			case eBattleStageState.BeastEscape:
				// The stage fails only when no beast is alive; otherwise the escape causes no
				// change.
				bool isNotFindAliveBeast = checkFailStageClear();
				if (isNotFindAliveBeast)
				{
					stageChangeType = eStageChangeType.ClearFail;
					gameTimeScale = 1.2f;
				}
				else
				{
					stageChangeType = eStageChangeType.None;
					gameTimeScale = 0.0f;
				}
				break;

			// Jumps, ending, cheats, forced clear and first full clear all use a zero delay, so
			// they act immediately.
			case eBattleStageState.JumpForward:
				stageChangeType = eStageChangeType.JumpForward;
                gameTimeScale = 0.0f;
				break;
            case eBattleStageState.JumpBackward:
                stageChangeType = eStageChangeType.JumpBackward;
                gameTimeScale = 0.0f;
                break;
			case eBattleStageState.Ending:
				stageChangeType = eStageChangeType.Ending;
				gameTimeScale = 0.0f;
				break;

            case eBattleStageState.Cheat10Stage:
                stageChangeType = eStageChangeType.CheatAdd10Stage;
                gameTimeScale = 0.0f;
                break;
            case eBattleStageState.Cheat100Stage:
                stageChangeType = eStageChangeType.CheatAdd100Stage;
                gameTimeScale = 0.0f;
                break;
            // Produces the same ClearFail as a real failure, but without the 1.2 s delay.
            case eBattleStageState.CheatClearFail:
                stageChangeType = eStageChangeType.ClearFail;
                gameTimeScale = 0.0f;
                break;
             // Produces the same Clear type as a real clear, but immediately.
             case eBattleStageState.ForceClear:
                stageChangeType = eStageChangeType.Clear;
                gameTimeScale = 0.0f;
                break;
             case eBattleStageState.FirstTimeAllStageClear:
                stageChangeType = eStageChangeType.FirstTimeAllStageClear;
                gameTimeScale = 0.0f;
                break;
		}

		// Yielding the nested coroutine keeps this coroutine running until the change has been
		// issued.
		if (stageChangeType != eStageChangeType.None)
		{
			yield return stageChangeWithDelayTime(stageChangeType, gameTimeScale);
		}
	}
	
	private IEnumerator stageChangeWithDelayTime(eStageChangeType stageChangeType, float delayRealTime)
	{
		// Broadcasts before waiting, so listeners react during the delay and before GameHost
		// changes the stage.
		onWholeWreckDeathMIC.Say(stageChangeType);

        // FirstTimeAllStageClear is only announced; the stage itself is not changed here.
        if( stageChangeType != eStageChangeType.FirstTimeAllStageClear )
        {
            if (delayRealTime > 0)
            {
                yield return new WaitForSecondsRealtime(delayRealTime);
            }

            GameHost.StageChange(stageChangeType);
        }
        
		yield break;
	}

    public void OnStageChangingCurtain(System.Action finishCurtainClose, System.Action finishCurtainOpen)
    {
        StartCoroutine(onStageChanging(finishCurtainClose, finishCurtainOpen));
    }

    /// <summary>
    /// Strict order: the close animation finishes, then finishCurtainClose runs, then the open
    /// animation plays, then finishCurtainOpen runs; neither callback may be null.
    /// </summary>
    private IEnumerator onStageChanging(System.Action finishCurtainClose, System.Action finishCurtainOpen)
    {
        yield return GameHost.Bind.Battle.CurtainFx.StageClosing();
        finishCurtainClose();
        yield return GameHost.Bind.Battle.CurtainFx.StageOpening();
        finishCurtainOpen();
    }

	/// <summary>
	/// True means no living beast was found, which the escape check treats as a failed stage.
	/// </summary>
	private bool checkFailStageClear()
	{
		Beast aliveBeast = beastFinder.FindAliveBeast;
		bool isBeastDeath = (aliveBeast == null);
		return isBeastDeath;
	}

	/// <summary>
	/// Called by the map once the boss-clear effect ends; it resumes the BGM, passing 1.5 to
	/// Resume, and schedules Clear after 0.5 real seconds.
	/// </summary>
	private void listenToBossClearFXFinishEvent()
	{
		float delayRealTime = 0.5f;
		App.Instance.Sound.Bgm.Resume( 1.5f );
		StartCoroutine( stageChangeWithDelayTime( eStageChangeType.Clear, delayRealTime ) );
	}

	/// <summary>
	/// Stopping the coroutines drops any pending delayed change, so destroying this object during a
	/// delay cancels the GameHost.StageChange call.
	/// </summary>
	private void OnDestroy()
	{
		StopAllCoroutines();
	}
}
