/*
 * Plays the kick sound and calls MeleeAttack.Instance.KickAdjusPos on entering this animator
 * state, then calls KickAdjusPos again on exit.
 */
using UnityEngine;

public class MeeleKickPosAdjust : StateMachineBehaviour {

	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		SoundEffectsHelper.Instance.KickSoundEffect ();
		MeleeAttack.Instance.KickAdjusPos ();
	}		
	
	override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		MeleeAttack.Instance.KickAdjusPos ();
	}
}
