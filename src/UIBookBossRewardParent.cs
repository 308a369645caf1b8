/*
 * Keeps Redirect at Self's anchored position, updated once per frame.
 */
using UnityEngine;

public class UIBookBossRewardParent : MonoBehaviour
{
    public RectTransform Redirect;
    public RectTransform Self;

    void Update()
    {
        Redirect.anchoredPosition = Self.anchoredPosition;
    }
}
