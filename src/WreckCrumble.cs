/*
 * Lowers a wreck 5 units with increasing speed, then shows its debris object and sets the
 * animator's DeathEnd flag. Initialize must supply the debris object before the sinking ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WreckCrumble : MonoBehaviour
{
    public Animator Animator;

    private GameObject debrisObj;
    private float crumbleTargetY;
    private float crumbleSpeed = 0.05f;

    private void Start()
    {
        Animator.SetBool("DeathEnd", false);
    }

    public void Initialize(GameObject _debrisObj)
    {
        this.debrisObj = _debrisObj;
    }

    public void StartCrumble()
    {
        crumbleTargetY = transform.position.y - 5f;
        StartCoroutine(CrumbleEvent());
    }

    private IEnumerator CrumbleEvent()
    {
        while(transform.position.y > crumbleTargetY)
        {
            Vector3 pos = transform.position;
            // Speed starts at 0.05 and grows by each frame's time, so the fall speeds up. It is
            // never reset, so a second crumble starts faster.
            crumbleSpeed += Time.deltaTime;
            pos.y -= Time.deltaTime * crumbleSpeed;
            transform.position = pos;
            yield return null;
        }

        debrisObj.SetActive(true);     
        Animator.SetBool("DeathEnd", true);
        yield break;
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }
}
