/*
 * Pointer down sets the static Fire flag only while the player animator's OnGround is true, and
 * pointer up clears it together with StateManager.Shoot. Pointer down also advances the tutorial's
 * shooting steps.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class FireButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public static bool Fire;

    public void OnPointerUp(PointerEventData eventData)
    {
        Fire = false;
        StateManager.Instance.Shoot = false;
    }
    /// <summary>
    /// Applies the same on-ground check as pointer down.
    /// </summary>
    public void OnPointerStay(PointerEventData eventData)
    {
        if (AnimationControl.Instance.anim.GetBool("OnGround"))
        {
        Fire = true;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {

        if (TutorialHandling.Instance != null)
        {
            if (TutorialHandling.Instance.ShootTheTarget || TutorialHandling.Instance.ShootTheTarget2)
            {
                // ShootTheTarget takes precedence: the first step moves to TwoGunAndFire, the
                // second to JumpButton.
                if (TutorialHandling.Instance.ShootTheTarget)
                {
                    TutorialHandling.Instance.ShootTheTarget = false;
                    TutorialHandling.Instance.TwoGunAndFire = true;
                    TutorialHandling.Instance.OnlyOnceTrue();
                }
                else
                {
                    TutorialHandling.Instance.ShootTheTarget2 = false;
                    TutorialHandling.Instance.JumpButton = true;
                    TutorialHandling.Instance.OnlyOnceTrue();
                }
            }
        }
        // A press while airborne does not set Fire.
        if (AnimationControl.Instance.anim.GetBool("OnGround"))
        {
            Fire = true;
        }
    }
}
