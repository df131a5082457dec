// Replacement for the character kit's melee weapon (not the kit itself): the characters within a blow's reach.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A trigger that keeps availableCharacters: the characters with at least one collider inside it.
/// A hit takes damage off each of them.
/// </summary>
public class MeleeWeapon : MonoBehaviour
{
    public float damage = 25;
    public List<Character> availableCharacters = new List<Character>();

    readonly Dictionary<Character, int> inside = new Dictionary<Character, int>();

    static Character CharacterOf(Collider other)
    {
        var c = other.GetComponentInParent<Character>();
        if (c) return c;
        var part = other.GetComponent<BodyPartAlive>();
        return part && part.ragdoll ? part.ragdoll.GetComponent<Character>() : null;
    }

    void OnTriggerEnter(Collider other)
    {
        var c = CharacterOf(other);
        if (!c) return;
        inside.TryGetValue(c, out int n);
        inside[c] = n + 1;
        if (!availableCharacters.Contains(c)) availableCharacters.Add(c);
    }

    void OnTriggerExit(Collider other)
    {
        var c = CharacterOf(other);
        if (!c || !inside.TryGetValue(c, out int n)) return;
        if (n > 1) { inside[c] = n - 1; return; }
        inside.Remove(c);
        availableCharacters.Remove(c);
    }
}
