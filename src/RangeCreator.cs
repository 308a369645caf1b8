/// <summary>
/// Builds an x range from a pivot. Left extends to the left of pivotX, Right and Front extend to
/// the right, and Center splits the length evenly on both sides. An optional Margin then widens
/// each end.
/// </summary>
public static class RangeCreator
{
    /// <summary> range : 범위의 길이 (생략하면 pivot 방향 끝까지) | margin : 범위 양 끝에 더할 여유 </summary>
    public static RangeXInfo GetRangeX(eRangePivot pivot, float pivotX, float range = float.MaxValue, Margin margin = null)
    {
        float startX = pivotX;
        float endX = pivotX;

        // Any other pivot value leaves a zero-width range at pivotX, before the margin is applied.
        switch (pivot)
        {
            case eRangePivot.Left:
                startX = pivotX - range;
                break;
            case eRangePivot.Center:
                // Center with range 4 at pivot 10 gives 8 to 12; a margin of (1, 2) then makes it
                // 7 to 14.
                startX = pivotX - (range * 0.5f);
                endX = pivotX + (range * 0.5f);
                break;
            case eRangePivot.Right:
            case eRangePivot.Front:
                endX = pivotX + range;
                break;
        }

        if (margin != null)
        {
            startX -= margin.left;
            endX += margin.right;
        }

        return new RangeXInfo(startX, endX);
    }
}
