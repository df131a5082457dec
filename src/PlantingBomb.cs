/*
 * Turns the player's IK off while the animator is in this state and back on when it leaves.
 */
using UnityEngine;

public class PlantingBomb : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        StateManager.Instance.DisableIK = true;
    }  
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        StateManager.Instance.DisableIK = false;
    }
}
