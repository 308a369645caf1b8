/*
 * Per-language text style: font, size, size adjustment, maximum resize size, font style and bottom
 * spacing.
 */
using System;
using UnityEngine;

[Serializable]
public struct CharStyleSet
{
    public Font Font;
    public int FontSize;
    public int FontSizeAdj;
    public int ResizeTextMaxSize;
    public FontStyle FontStyle;
    public float BottomSpace;
}
