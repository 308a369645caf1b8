/*
 * Base component for what a projectile does when it acts. Subclasses must supply ExecutePerform,
 * and the extra variants default to doing nothing. It also offers a hit-sound helper and stops the
 * coroutines it hosts when disabled or destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class ProjectilePerform : MonoBehaviour {
    public abstract IEnumerator ExecutePerform(ProjectileRes resInfo, ProjectileAttr attr);
    
    public virtual IEnumerator ExtraExecutePerform(ProjectileRes resInfo, ProjectileAttr attr) {
        yield break;
    }

    public virtual void ExtraExecutePerformToTroop(ProjectileRes kProjectileResource, ProjectileAttr kProjectileAttr, Queue<Troop> queueFoundOrderedTroop) {

    }

    public virtual void ExtraExecutePerformToProb(ProjectileRes kProjectileResource, ProjectileAttr kProjectileAttr, Queue<Prob> queueFoundOrderedProb) {

    }

    protected void playHitSFX(ProjectileRes resInfo) {
        // No sound plays when the name list is null or the randomly chosen name is null or empty.
        if (resInfo.SoundFileNames == null) {
            return;
        }

        var sfx = resInfo.RandomSoundFileName;
        if (string.IsNullOrEmpty(sfx)) {
            return;
        }
        GameHost.PlaySFX(eSFX_Priority.Normal, sfx);
    }

    public void AllStop() {
        StopAllCoroutines();
    }

    void OnDisable() {
        AllStop();
    }

    void OnDestroy() {
        AllStop();
    }
}
