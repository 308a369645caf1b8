/*
 * Places the current stage map at the battle's bottom-left offset moved 7 units left. Then it has
 * every parallax layer from the map generator record a new basis for the stage.
 * PrepareMapMultiScroll is the entry point; Initialize does nothing.
 */
using UnityEngine;

public class MapMultiScrollHandler
{
    public void Initialize()
    {
    }

    public void PrepareMapMultiScroll()
    {
        ListenToStageChangeEvent();
    }

    public void ListenToStageChangeEvent()
    {
        BattleMapGenerator mapGenerator = GameHost.BattleMapGenerator;
        MapMultiScroll[] MapMultiScrolls = mapGenerator.MapMultiScrolls;

        Vector2 BackgroundOffset = GameHost.GameScreen.BattleOffsetLeftBottom;
        BackgroundOffset += new Vector2(-7f, 0f);
        mapGenerator.SetCurrentStageMapPos(BackgroundOffset);

        // The map is moved before this loop, so each layer records its basis from the new
        // position.
        for (int i = 0; i < MapMultiScrolls.Length; i++)
        {
            MapMultiScroll mapMultiScroll = MapMultiScrolls[i];
            mapMultiScroll.OnStageStart();
        }
    }
}
