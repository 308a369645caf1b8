/*
 * Base reward row with a name, a claim button and reward text. The two virtual methods toggle the
 * button's enabled state and swap its color between the candy enable color and the disabled color.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRewardItem : MonoBehaviour
{
    public UIStringController Name;
    public Button GetButton;
    public Text Reward;

    public virtual void SetEnableButton()
    {
        GetButton.enabled = true;
        GetButton.image.color = GameHost.Bind.BaseEnableColorCandy;
    }

    public virtual void SetDisableButton()
    {
        GetButton.enabled = false;
        GetButton.image.color = GameHost.Bind.BaseDisableColor;
    }
}
