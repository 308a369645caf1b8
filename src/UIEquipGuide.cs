/*
 * Shrinks the guide's RectTransform to 80% at start, unless the screen ratio is below 0.51.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEquipGuide : MonoBehaviour
{
    private void Start()
    {
        if(PhoneInfo.ScreenRatio < 0.51f)
        {
            return;
        }

        var trans = GetComponent<RectTransform>();
        trans.sizeDelta = trans.sizeDelta * 0.8f;
    }
}
