/*
 * Plays Anim on request and passes OnFinishAnimation on to OnFinish, which must be assigned first.
 */
using UnityEngine;

public class UIAnimationEvent : MonoBehaviour
{
    public Animation Anim;
    public System.Action OnFinish;

    public void Play()
    {
        Anim.Play();
    }

    public void OnFinishAnimation()
    {
        OnFinish();
    }
}
