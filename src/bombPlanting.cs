/*
 * Holds a planted flag, a speed value and one GameObject reference.
 */
using UnityEngine;

public class bombPlanting : MonoBehaviour {

    bool bombIsPlanted;
    public float speed;
    public GameObject DeactiveOtherSideBomb;

    public void PlantBombProcess()
    {
    }
}
