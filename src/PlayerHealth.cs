using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public Image HealthBar;
    private OptimizeCode optimizeCode;
    private PlayerHealth playerHealth;
    public GameObject BloodEffect;
    public GameObject Controlpanel;
    public GameObject IfCarMachineGunner;

    public static PlayerHealth Instance;
    private void Awake()
    {
        Instance = this;
        optimizeCode = GetComponent<OptimizeCode>();
    }
    /// <summary>
    /// When player die, then he cannot be attack by enemy because of the destroy stat componet. 
    /// But OptimizeCode has the stat componet to aim his weapon.
    /// So it's must to disable this script.
    /// </summary>
    public void Died() {

        Controlpanel.gameObject.SetActive(false);

        SoundEffectsHelper.Instance.PlayerDieSoundEffect();
        if (AnimationControl.Instance != null)
        {
            AnimationControl.Instance.anim.SetBool("Die", true);
        }
            //standing death or crouching death animation
            if (StateManager.Instance != null)
            {
                // Laying down plays the crouching death; otherwise the standing death.
                if (StateManager.Instance.layingdown)
                {
                    AnimationControl.Instance.anim.SetBool("StandingDeath", false);
                }
                else
                {
                    AnimationControl.Instance.anim.SetBool("StandingDeath", true);
                }
            }
            else
            {
               // With no StateManager this is the car machine gunner. Its IK is switched off
               // before forcing its Death state.
               IfCarMachineGunner.GetComponent<IKControlS>().ikActive = false;
               IfCarMachineGunner.GetComponent<Animator>().Play("Death");
            }

        // Drops the player's tag and layer so lookups by either no longer match the dead player.
        transform.tag = ("Untagged");
        gameObject.layer = 0;

        // Enemies stop attacking once CharacterStats is gone, as the summary above explains.
        Destroy(GetComponent<CharacterStats>());

        //codes below is for optimize, because if dead but still update enemy run to shoot,
        //it will cost performance. so we need to stop optimize code which is not neccessary.
        if (optimizeCode)
            optimizeCode.enabled = false;
        if(AnimationControl.Instance != null)
        {
            // Waits 2 seconds so the death animation can play. The gunner path waits only 0.5
            // seconds.
            Invoke("GameOver", 2);
        }
        else
        {
            Invoke("GameOver", 0.5f);
        }
       
    }

    void GameOver()
    {
        GameOverAndCompleteHandler.Instance.GameOverFunc();
    }
    public void DeactiveBloodEffect()
    {
        // The blood effect is hidden 0.3 seconds after this call.
        Invoke("DeactiveEffect", 0.3f);
    }
    void DeactiveEffect()
    {
        BloodEffect.gameObject.SetActive(false);
    }
}
