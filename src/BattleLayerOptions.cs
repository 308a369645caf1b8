/// <summary> TimeColorChanger 의 시간대별 색 배열 번호 (0 : 환경광) </summary>
public static class BattleLayerOptions
{
    /// <summary>
    /// Indices into TimeColorChanger's colour arrays. Index 0 is kept for ambient light.
    /// </summary>
    public const int Beast = 1;
    public const int Troop = 2;
}
