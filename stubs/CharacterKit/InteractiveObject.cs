// Replacement for the character kit's interactive object (not the kit itself): something a character can use.
using UnityEngine;

/// <summary>An object a character walks to and uses; user is the character using it, if any.</summary>
public class InteractiveObject : MonoBehaviour
{
    [HideInInspector] public Character user;
}
