/*
 * On entering this animator state, plays the last-kick and death sounds; on leaving it, tells
 * MeleeAttack.Instance to deactivate the melee attack.
 */
using UnityEngine;

public class MeelePlayerAnimComplete : StateMachineBehaviour {
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		SoundEffectsHelper.Instance.LastKickSoundEffect ();
		SoundEffectsHelper.Instance.MeeleDieSoundeffect ();
	}	
	
	override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		MeleeAttack.Instance.DeactiveMeeleAttack ();
	}
}
