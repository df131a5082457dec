/*
 * Turns what a BodyPartDetector sees into inputs for an AI-controlled character. Each frame while
 * input.isAI is set, it runs two one-shot startup actions, aims its camera controller from its own
 * shoot-target body part and reloads an empty firearm. When a body part is visible, it points at
 * the detector's target and decides whether to aim and hold fire. Decisions are written to
 * character.input and canControl.
 */
using UnityEngine;

public class ArtificialIntelligence : MonoBehaviour {

    [HideInInspector]
    public Character character;
    public BodyPartDetector detector;

    private float timerStart;
    /// <summary>
    /// Seconds after Awake before the interaction and patrol actions fire; each is set to infinity
    /// once it fires, so it runs only once.
    /// </summary>
    private float timerLength1 = 1;
    private float timerLength2 = 2;

    [HideInInspector]
    public bool isThereIntruder;
    [HideInInspector]
    public bool isIntruderTrespassing;
    public float trespassingMaxTime = 5;
    [HideInInspector]
    public float trespassingTime;
    
    private bool iShouldAim;
    private bool iShouldOpenFire;

    [HideInInspector]
    public Transform nextPatrolPoint;

    void Awake () {
        timerStart = Time.time;
    }

    void Update () {
        if (character.input.isAI) {
            if (Time.time > timerStart + timerLength1) {
                timerLength1 = Mathf.Infinity;
                if (character.interaction.closestInteractiveObject) {
                    character.StartGoToInteraction(character.interaction.closestInteractiveObject);
                }
            }

            if (Time.time > timerStart + timerLength2) {
                timerLength2 = Mathf.Infinity;
                if (nextPatrolPoint) {
                    character.canControl = false;
                    character.moveTarget.position = nextPatrolPoint.position;
                }
            }

            // The camera controller sits on this character's own shoot-target body part and looks
            // at cameraTarget, so aim comes from the body.
            character.cameraController.transform.position = character.ragdoll.shootTargetBodyPart.transform.position;
            character.cameraController.transform.LookAt(character.cameraController.cameraTarget);

            if (character.weaponsController.currentFirearm && character.weaponsController.currentFirearm.roundsCount < 1) {
                character.ReloadWeapon();
            }

            // When nothing is visible, the aim and fire inputs keep their previous values.
            if (detector.visibleBodyParts.Count > 0) {

                character.cameraController.cameraTarget.position = detector.shootTarget.transform.position;

                if (detector.shootTargetRagdoll.isAlive) {
                    if (detector.shootTargetCharacter) {
                        // Fire when the intruder has stayed past trespassingMaxTime since
                        // trespassingTime, or is trespassing now. With trespassingTime 10 and a
                        // maximum of 5, firing starts once Time.time passes 15.
                        iShouldOpenFire = (Time.time > trespassingTime + trespassingMaxTime && isThereIntruder) || isIntruderTrespassing;
                        if (detector.shootTargetCharacter.ragdoll && detector.shootTargetCharacter.cameraController.aimBodyPart && detector.shootTargetCharacter.cameraController.aimBodyPart.ragdoll) {
                            // When the target has full aim data, also fire back if the living,
                            // armed target is aiming at a body part belonging to this character.
                            iShouldOpenFire = (Time.time > trespassingTime + trespassingMaxTime && isThereIntruder)
                                || (detector.shootTargetCharacter.isArmed 
                                && detector.shootTargetCharacter.isAim 
                                && detector.shootTargetCharacter.cameraController.aimBodyPart 
                                && detector.shootTargetCharacter.cameraController.aimBodyPart.ragdoll.gameObject == character.gameObject
                                && detector.shootTargetCharacter.ragdoll.isAlive)
                                || isIntruderTrespassing;
                        }                        
                        // If the target has no Character, both decisions keep last frame's values.
                        iShouldAim = isThereIntruder || detector.shootTargetCharacter.isArmed || isIntruderTrespassing;                        
                    }
                } else {
                    // A dead target stops both aiming and firing.
                    iShouldAim = false;
                    iShouldOpenFire = false;
                }

                character.input.isAim = iShouldAim;

                // While patrolling, aiming hands control back to the character, and not aiming
                // turns it off again as at patrol start.
                if (nextPatrolPoint) {
                    if (iShouldAim) {
                        character.canControl = true;
                    } else {
                        character.canControl = false;
                    }
                }

                character.input.isShootHold = iShouldOpenFire;

            }
        }
    }
}
