/*
 * On each enable, sets the speed of the object's default Animation clip to 1 / timeScale so it
 * keeps real-time pace; for example, timeScale 0.5 gives speed 2.
 */
using UnityEngine;

public class UIAnimationSpeedController : MonoBehaviour
{
    Animation anim;
    string aniName;
    bool isInitialized = false;

    void Initialize()
    {
        anim = gameObject.GetComponent<Animation>();
        aniName = anim.clip.name;
        isInitialized = true;
    }

    private void OnEnable()
    {
        if (!isInitialized)
        {
            Initialize();
        }
        anim[aniName].speed = 1f/Time.timeScale;
    }
}
