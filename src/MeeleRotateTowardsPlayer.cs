using UnityEngine;

/// <summary>
/// RotateTowardsTarget is called from the update, move and IK callbacks, so it can run several
/// times in one frame. OnStateIK runs only when the layer has an IK pass.
/// </summary>
public class MeeleRotateTowardsPlayer : StateMachineBehaviour {

//	 OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		
	}
	
//	 OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
		                         override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		MeleeAttack.Instance.RotateTowardsTarget ();
	}
	
//	 OnStateMove is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
		                         override public void OnStateMove (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		MeleeAttack.Instance.RotateTowardsTarget ();
	}
	
//	 OnStateIK is called right after Animator.OnAnimatorIK(). Code that sets up animation IK (inverse kinematics) should be implemented here.
		                         override public void OnStateIK (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		MeleeAttack.Instance.RotateTowardsTarget ();
	}
}
