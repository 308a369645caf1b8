/*
 * Mirrors this object's own active state onto every object in ViewGroup, turning them on when it
 * is enabled and off when it is disabled.
 */
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public GameObject[] ViewGroup;

    private void OnEnable()
    {
        foreach (GameObject ele in ViewGroup)
        {
            ele.SetActive(true);
        }
    }

    private void OnDisable()
    {
        foreach (GameObject ele in ViewGroup)
        {
            ele.SetActive(false);
        }
    }
}
