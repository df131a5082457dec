using UnityEngine;

/// <summary>
/// Sits on a shoulder object of a weapon's IK holder (child 0 right, child 1 left). HandTarget and
/// ElbowTarget are where IK_Handler_Player puts that side's hand and elbow. ikPositions keeps the
/// target poses that IKHandlerHelper records in the editor.
/// </summary>
public class IK_ShoulderHandler : MonoBehaviour
{
    public Transform HandTarget;
    public Transform ElbowTarget;
    public IKPositions ikPositions = new IKPositions();

    [System.Serializable]
    public class IKPositions
    {
        public Vector3 handTargetPos1;
        public Vector3 handTargetPos2;
        public Vector3 handTargetRot1;
        public Vector3 elbowTargetPos1;
        public Vector3 elbowTargetPos2;
    }
}
