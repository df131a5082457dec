/*
 * Animator state behaviour whose enter and exit hooks leave the animator unchanged.
 */
using UnityEngine;

public class CrouchToAim : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }


    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

}
