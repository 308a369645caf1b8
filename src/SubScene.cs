/*
 * Base for sub-scenes that holds canvas references and applies the phone's screen match value to
 * canvas scalers.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubScene : MonoBehaviour
{
    public Canvas Canvas;
    public RectTransform CanvasRect;
    public GameObject NoUseAreaGuideObj;

    public SetUIBoundsForNotch UIBounds;

    /// <summary>
    /// Changes every active CanvasScaler in the scene, not just this sub-scene's, except the
    /// loading curtain's; 0 matches width and 1 matches height.
    /// </summary>
    public void SetUIRatio()
    {
        float value = PhoneInfo.ScreenMatchValue;
        CanvasScaler[] scalers = FindObjectsOfType<CanvasScaler>();
        for (int i = 0; i < scalers.Length; ++i)
        {
            if (scalers[i] == App.Instance.LoadingCurtainCanvasScaler)
                continue;
            scalers[i].matchWidthOrHeight = value;
        }
    }
}
