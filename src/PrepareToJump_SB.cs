using UnityEngine;
public class PrepareToJump_SB : StateMachineBehaviour
{
      // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // layingdown is set through the singleton and is not cleared on exit here.
        StateManager.Instance.layingdown = true;
    }

  
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    
      
      // Clears prepareToJump on the StateManager of this animator's own object.
      animator.transform.GetComponent<StateManager>().prepareToJump = false;
      // Leaving the state also triggers the time slow.
      ButtonController.Instance.TimeSlowFunction();
    }


   
}
