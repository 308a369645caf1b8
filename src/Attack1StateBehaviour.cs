/*
 * Sends HitTarget once to the parent of the animated object when the attack curve, sampled at the
 * elapsed share of the state's length, goes above 0.9. Exiting the state clears the timer and the
 * flag, so the next entry can fire again.
 */
using UnityEngine;

public class Attack1StateBehaviour : StateMachineBehaviour
{
    public AnimationCurve attackCurve;
    private GameObject parentObject;

    private float elapsedTime;
    bool isCommandPlayEffect;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The animator's object must have a parent, because HitTarget is sent to that parent.
        parentObject = animator.gameObject.transform.parent.gameObject;
        this.elapsedTime += Time.deltaTime;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!isCommandPlayEffect)
        {
            this.elapsedTime += Time.deltaTime;

            // For example, 0.3 s into a 0.6 s state samples the curve at 0.5.
            var value = attackCurve.Evaluate(elapsedTime / stateInfo.length);
            if (value > 0.9f)
            {
                isCommandPlayEffect = true;
                parentObject.SendMessage("HitTarget");
            }
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        elapsedTime = 0;
        isCommandPlayEffect = false;
    }
}
