/*
 * Picks an icon sprite by platform, using the Android sprite on every platform except iPhone, and
 * then sizes the image.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.ETC;

[RequireComponent(typeof(Image))]
public class UISwitchIconPlatform : MonoBehaviour
{
    public Sprite Android;

    public Sprite iOS;

    public float AdjustSizeAndroid = 1f;

    public float AdjustSizeiOS = 1f;

    private void Start()
    {
        Image component = base.GetComponent<Image>();
        if (Application.platform == RuntimePlatform.Android)
        {
            component.sprite = this.Android;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            component.sprite = this.iOS;
        }
        else
        {
            component.sprite = this.Android;
        }
        // The native size is then replaced: AdjustSize is used as the side length of a square
        // rect, not as a multiplier of the native size.
        component.SetNativeSize();
        float num = 1f;
        num = (Application.platform == RuntimePlatform.IPhonePlayer) ? this.AdjustSizeiOS : this.AdjustSizeAndroid;
        RectTransform component2 = base.GetComponent<RectTransform>();
        component2.sizeDelta = new Vector2(num, num);
    }
}
