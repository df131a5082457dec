using UnityEngine;

/// <summary>
/// One egg of the egg objective, a child of the EggCount object. HandleShooting counts the hit and
/// then calls EnableDestroyedEgg.
/// </summary>
public class DinoEgg : MonoBehaviour
{
    public GameObject DestroyedEgg;

    /// <summary>
    /// Swaps the egg for its broken model. The egg itself is deactivated, so it cannot be hit and
    /// counted again.
    /// </summary>
    public void EnableDestroyedEgg()
    {
        if (DestroyedEgg)
        {
            // Unparented first so that it stays visible when the egg is deactivated.
            DestroyedEgg.transform.parent = null;
            DestroyedEgg.SetActive(true);
        }
        gameObject.SetActive(false);
    }
}
