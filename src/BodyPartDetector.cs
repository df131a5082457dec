/*
 * Finds which BodyPartAlive components this object's camera can see and picks a shooting target
 * from them. All parts in the scene are collected once in Awake. In each Update, a part counts as
 * visible when it lies strictly inside the viewport in front of the camera and a masked raycast
 * toward it hits that part first. visibleBodyParts is kept free of duplicates, and the ragdoll of
 * its first entry supplies the target.
 */
using System.Collections.Generic;
using UnityEngine;

public class BodyPartDetector : MonoBehaviour {

    public LayerMask mask;

    private BodyPartAlive[] allBodyPartAlive;
    private Camera theCamera;

    [HideInInspector]
    public List<BodyPartAlive> visibleBodyParts;

    [HideInInspector]
    public BodyPartAlive shootTarget;

    [HideInInspector]
    public Character shootTargetCharacter;
    [HideInInspector]
    public CharacterRagdollController shootTargetRagdoll;

    void Awake () {
        // Parts created after Awake are not tracked unless this runs again.
        RefreshAllBodyPartAlive();
        theCamera = GetComponent<Camera>();
    }

    void Update () {
        bool canISeeSomeone = false;

        foreach (var bodyPart in allBodyPartAlive) {
            RaycastHit hit;
            var targetDirection = bodyPart.transform.position - transform.position;
            var viewportPoint = theCamera.WorldToViewportPoint(bodyPart.transform.position);
            bool isVisibleBodyPart;
            // Strict bounds exclude points exactly on the screen edge; z > 0 rejects points behind
            // the camera.
            if (viewportPoint.x > 0 && viewportPoint.x < 1 && viewportPoint.y > 0 && viewportPoint.y < 1 && viewportPoint.z > 0) {
                if (Physics.Raycast(transform.position, targetDirection, out hit, Mathf.Infinity, mask)) {
                    // Any other collider in front, even another body part, blocks visibility.
                    if (hit.collider.gameObject == bodyPart.gameObject) {
                        isVisibleBodyPart = true;
                        if (!visibleBodyParts.Contains(bodyPart)) {
                            visibleBodyParts.Add(bodyPart);
                        }
                    } else {
                        isVisibleBodyPart = false;
                        if (visibleBodyParts.Contains(bodyPart)) {
                            visibleBodyParts.Remove(bodyPart);
                        }
                    }
                } else {
                    isVisibleBodyPart = false;
                    if (visibleBodyParts.Contains(bodyPart)) {
                        visibleBodyParts.Remove(bodyPart);
                    }
                }
            } else {
                isVisibleBodyPart = false;
                if (visibleBodyParts.Contains(bodyPart)) {
                    visibleBodyParts.Remove(bodyPart);
                }
            }

            canISeeSomeone = canISeeSomeone || isVisibleBodyPart;
        }

        // An empty list leaves all target fields at their last values.
        if (visibleBodyParts.Count > 0) {
			shootTargetRagdoll = visibleBodyParts[0].ragdoll;
			// shootTargetCharacter is only replaced when the ragdoll has a Character; otherwise it
			// keeps the previous one.
			if (shootTargetRagdoll && shootTargetRagdoll.GetComponent<Character>()) {
				shootTargetCharacter = visibleBodyParts[0].ragdoll.GetComponent<Character>();
			}

            // Prefer the ragdoll's designated shoot-target part when it is visible, else the first
            // visible part.
            if (visibleBodyParts.Contains(visibleBodyParts[0].ragdoll.shootTargetBodyPart)) {
                shootTarget = visibleBodyParts[0].ragdoll.shootTargetBodyPart;
            } else {
                shootTarget = visibleBodyParts[0];
            }
        }

    }

    void RefreshAllBodyPartAlive () {
        allBodyPartAlive = FindObjectsOfType<BodyPartAlive>();
    }

}
