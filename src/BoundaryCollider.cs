/*
 * Shows a warning Text when this Player-tagged object touches a BoundaryCollider-tagged object, by
 * trigger or by collision. It hides the text 1.5 s after the latest contact.
 */
using UnityEngine;
using UnityEngine.UI;
public class BoundaryCollider : MonoBehaviour
{
    public Text textObj;
    private void OnTriggerEnter(Collider col)
    {
        // Both tags must match: this object must be "Player" and the other "BoundaryCollider".
        if (col.gameObject.tag == "BoundaryCollider" && gameObject.tag == "Player")
        {
            textObj.gameObject.SetActive(true);
            // Each contact puts the hide off to 1.5 s after it.
            CancelInvoke("DisableText");
            Invoke("DisableText", 1.5f);
        }
    }
    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "BoundaryCollider" && gameObject.tag == "Player")
        {
            print("INS");
            textObj.gameObject.SetActive(true);
            CancelInvoke("DisableText");
            Invoke("DisableText", 1.5f);
        }        
    }
    /// <summary>
    /// Reached only through Invoke by name.
    /// </summary>
    private void DisableText()
    {
        textObj.gameObject.SetActive(false);
    }
}
