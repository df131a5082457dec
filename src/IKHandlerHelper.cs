/*
 * Runs in the editor because of ExecuteInEditMode, and copies the current local pose of an
 * IK_ShoulderHandler's hand or elbow target into one of its ikPositions slots when storePosition
 * is ticked. Hand picks hand or elbow. For the hand, rot1 stores the rotation in handTargetRot1;
 * otherwise pos1 picks slot 1 or slot 2.
 */
using UnityEngine;

[ExecuteInEditMode]
public class IKHandlerHelper : MonoBehaviour
{
    public bool storePosition;
    public bool rot1;
    public bool pos1;
    public bool Hand;

    void Update()
    {
        if (storePosition)
        {
            var targetConstraints = GetComponent<IK_ShoulderHandler>();
            if (Hand)
            {
                var targetTransformPos = targetConstraints.HandTarget.localPosition;
                var targetTransformRot = targetConstraints.HandTarget.localEulerAngles;
                if (!rot1)
                {
                    if (pos1)
                    {
                        targetConstraints.ikPositions.handTargetPos1 = targetTransformPos;
                    }
                    else
                    {
                        targetConstraints.ikPositions.handTargetPos2 = targetTransformPos;
                    }
                }
                else
                {
                    targetConstraints.ikPositions.handTargetRot1 = targetTransformRot;
                }
            }
            else
            {
                var targetTransformPos = targetConstraints.ElbowTarget.localPosition;
                if (pos1)
                {
                    targetConstraints.ikPositions.elbowTargetPos1 = targetTransformPos;
                }
                else
                {
                    targetConstraints.ikPositions.elbowTargetPos2 = targetTransformPos;
                }
            }
            // Resetting the flag makes each tick copy once, so later edits to the target do not
            // keep overwriting the stored values.
            storePosition = false;
        }
    }
}
