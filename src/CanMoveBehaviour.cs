/*
 * Sets the animator's CanMove flag true when this state is entered and false again when it is
 * left.
 */
using UnityEngine;

public class CanMoveBehaviour : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("CanMove", true);
    }


    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("CanMove", false);
    }

}
