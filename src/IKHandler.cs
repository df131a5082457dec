using UnityEngine;

namespace AI
{
    /// <summary>
    /// Turns a soldier's head and upper body towards CharacterStats.lookPosition (where its sight
    /// rays point) through the Animator's look-at IK, easing the weight in when aiming and out when
    /// disableIK is set (patrol). IK is skipped while the soldier's body is not seen by a camera
    /// (SeenByCamera, on its renderer's object).
    /// </summary>
    public class IKHandler : MonoBehaviour
    {
        public bool disableIK;
        public EnableOrDisableWhenSeenByCamera SeenByCamera;
        public float weightSpeed = 3f;

        private Animator anim;
        private CharacterStats charStats;
        private float weight;

        void Awake()
        {
            anim = GetComponent<Animator>();
            charStats = GetComponent<CharacterStats>();

            if (SeenByCamera == null)
                SeenByCamera = GetComponentInChildren<EnableOrDisableWhenSeenByCamera>(true);

            // Without a renderer to report it, the soldier counts as seen (MeleeAttack clears
            // Visible during a takedown, so there must be one).
            if (SeenByCamera == null)
            {
                SeenByCamera = gameObject.AddComponent<EnableOrDisableWhenSeenByCamera>();
                SeenByCamera.Visible = true;
            }
        }

        void OnAnimatorIK()
        {
            if (anim == null || charStats == null)
                return;

            float targetWeight = disableIK || charStats.dead || charStats.health <= 0 ? 0f : 1f;
            weight = Mathf.MoveTowards(weight, targetWeight, Time.deltaTime * weightSpeed);

            if (SeenByCamera != null && !SeenByCamera.Visible)
                return;

            anim.SetLookAtWeight(weight);
            anim.SetLookAtPosition(charStats.lookPosition);
        }
    }
}
