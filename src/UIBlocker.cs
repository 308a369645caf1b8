/*
 * Shows or hides a blocking object, optionally with its indicator; IsActive reports the object's
 * own active flag.
 */
using UnityEngine;

public class UIBlocker : MonoBehaviour
{
    public GameObject Indicator;

    public bool IsActive { get { return gameObject.activeSelf; } }

    public void ShowBlocker(bool useIndicator)
    {
        gameObject.SetActive(true);
        Indicator.SetActive(useIndicator);
    }

    public void HideBlocker()
    {
        gameObject.SetActive(false);
    }
}
