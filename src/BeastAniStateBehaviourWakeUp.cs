/*
 * When the animator exits this state, the BeastSpirit on the same GameObject is set to Lobby_Idle.
 */
using UnityEngine;

public class BeastAniStateBehaviourWakeUp : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var bind = animator.gameObject.GetComponent<BeastSpirit>();
        bind.SetCurrentState(ePawnState.Lobby_Idle);
    }
}
