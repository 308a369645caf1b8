/*
 * Cycles a day-time phase on each stage change and applies its colors: ambient light and the beast
 * add color are set at once, then a broadcast announces the new phase. The colors come from the
 * inspector list ColorSet, which Initiailize packs into per-phase arrays; it must run before any
 * lookup.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeColorChanger : MonoBehaviour
{
    public enum eDayTime
    {
        DayBreak,
        NoonTime,
        Dusk,
    }

    [System.Serializable]
    public class TimeColorSet
    {
        public eDayTime Time;
        public Color AmbientColor;
        public Color BeastAddColor;
        public Color WreckAddColor;
    }

	private Broadcaster<eDayTime>.MIC onChangeTimeMIC = new Broadcaster<eDayTime>.MIC();

	public eDayTime CurrDayTime
	{
		get;
		set;
	}
	
    public List<TimeColorSet> ColorSet;
    /// <summary>
    /// Each array holds the ambient, beast and wreck colors at indexes 0, 1 and 2.
    /// </summary>
    public Dictionary<eDayTime, Color[]> TimeColorDic = new Dictionary<eDayTime, Color[]>();
	
	public Broadcaster<eDayTime> OnChangeTimeBroadcaster
	{
		get { return onChangeTimeMIC.Broadcaster; }
	}

	public void Initiailize()
	{
		CurrDayTime = eDayTime.NoonTime;

        foreach( var set in ColorSet )
        {
            // Dictionary.Add throws on a repeated Time, so ColorSet must list each phase only once
            // and Initiailize must run only once.
            TimeColorDic.Add( set.Time, new Color[] { set.AmbientColor, set.BeastAddColor, set.WreckAddColor } );
        }
	}

    /// <summary>
    /// pawnType is used directly as the array index, so it must be 0 to 2, and CurrDayTime must
    /// have a ColorSet entry.
    /// </summary>
    public Color GetCurrentPawnAddColor(int pawnType = BattleLayerOptions.Beast)
    {
        return TimeColorDic[CurrDayTime][pawnType]; 
    }

    public void PrepareTimeColor()
    {
        RenderSettings.ambientLight = TimeColorDic[CurrDayTime][0];
        GameHost.SetAllBeastsAddColor(TimeColorDic[CurrDayTime][1]);        
    }

	public void ListenToStageChangeEvent()
	{
		// Wrapping is based on ColorSet's count: with three sets, Dusk (2) steps to 3, which is
		// not below 3, so the phase returns to DayBreak. This assumes entries exist for each phase
		// from DayBreak upward.
		CurrDayTime++;
		if(CurrDayTime >= (eDayTime)ColorSet.Count)
			CurrDayTime = eDayTime.DayBreak;

        // Colors are applied before listeners hear the new phase.
        PrepareTimeColor();
		onChangeTimeMIC.Say( CurrDayTime );
	}
}
