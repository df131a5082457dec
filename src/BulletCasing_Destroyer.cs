/*
 * Manages a pooled shell casing that deactivates itself 1.2 s after being enabled and plays a
 * random shell sound on impacts. Its transform is reset to the origin with identity rotation, so a
 * reused casing starts from a known pose.
 */
using UnityEngine;

public class BulletCasing_Destroyer : MonoBehaviour
{
    public AudioClip[] shellSounds;

    private void OnEnable()
    {
        Invoke("DeactiveCasing", 1.2f);
    }

    private void OnDisable()
    {
        this.transform.position = Vector3.zero;
        this.transform.localPosition = Vector3.zero;
        this.transform.rotation = Quaternion.identity;
        this.transform.localRotation = Quaternion.identity;
        // Cancelling here stops a casing that was disabled early from being switched off by an old
        // timer after reuse.
        CancelInvoke("DeactiveCasing");
    }

    void OnCollisionEnter(Collision collision)
    {
        // Collisions with layer 11 stay silent; the length check keeps Random.Range(0, 0) from
        // indexing an empty array.
        if (collision.gameObject.layer != 11 &&  shellSounds.Length > 0)
        {
            AudioSource.PlayClipAtPoint(shellSounds[Random.Range(0, shellSounds.Length)], 
                transform.position);
        }
    }

    private void DeactiveCasing()
    {
        this.transform.position = Vector3.zero;
        this.transform.localPosition = Vector3.zero;
        this.transform.rotation = Quaternion.identity;
        this.transform.localRotation = Quaternion.identity;
        this.transform.gameObject.SetActive(false);
    }
}
