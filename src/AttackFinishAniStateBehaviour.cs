/*
 * When the attack animator state exits, sends onFinishAttackAnimation to the animated object and
 * its ancestors; entering and updating the state do nothing.
 */
using UnityEngine;

public class AttackFinishAniStateBehaviour : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.SendMessageUpwards("onFinishAttackAnimation");
    }
}
