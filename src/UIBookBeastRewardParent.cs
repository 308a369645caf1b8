/*
 * Each frame copies Self's anchored position onto Redirect, so Redirect tracks Self.
 */
using UnityEngine;

public class UIBookBeastRewardParent : MonoBehaviour
{
    public RectTransform Redirect;
    public RectTransform Self;

    void Update()
    {
        Redirect.anchoredPosition = Self.anchoredPosition;
    }
}
