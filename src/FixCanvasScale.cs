/*
 * Holds inspector references to stage button rects and a bottom panel; Start does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class FixCanvasScale : MonoBehaviour
{
    public List<RectTransform> stageButtonsGroup;

    public RectTransform BottomPanelTransform;

    private void Start()
    {
    }
}
