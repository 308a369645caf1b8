/*
 * Animation event that hides the object when the animation finishes.
 */
using UnityEngine;

public class UILevelInventPickAnimation : MonoBehaviour
{
    public void OnFinishAnimation()
    {
        gameObject.SetActive(false);
    }
}
