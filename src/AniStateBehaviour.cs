/*
 * Sends OnFinishAniState to scripts on the animated object when this animator state exits, passing
 * the StateType set in the inspector; entering and updating the state do nothing.
 */
using UnityEngine;

public class AniStateBehaviour : StateMachineBehaviour
{
    /// <summary>
    /// This is the only data the message carries, so each state that uses this behaviour needs its
    /// own type set.
    /// </summary>
    public ePawnState StateType;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.SendMessage("OnFinishAniState", StateType);
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
