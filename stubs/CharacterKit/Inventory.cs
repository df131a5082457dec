// Replacement for the character kit's inventory (not the kit itself): items the character carries and uses.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items the character carries. The selected one is shown in the hand (selectedItemVisualIndex
/// picks the visual among the character's ItemsInHand); using it spends one and adds its health.
/// </summary>
public class Inventory : MonoBehaviour
{
    [Serializable]
    public class Item
    {
        public string name;
        public int count = 1;
        public int visualIndex;
        public float health;
    }

    public List<Item> items = new List<Item>();
    public int selectedItem;
    public float maxHealth = 100;

    Character character;

    public int selectedItemVisualIndex => selectedItem >= 0 && selectedItem < items.Count ? items[selectedItem].visualIndex : 0;

    void Awake()
    {
        character = GetComponentInParent<Character>();
    }

    public void UseSelectedItem()
    {
        if (selectedItem < 0 || selectedItem >= items.Count) return;
        var item = items[selectedItem];
        if (item.count < 1) return;
        item.count--;
        if (character && character.ragdoll && character.ragdoll.isAlive)
            character.ragdoll.health = Mathf.Min(maxHealth, character.ragdoll.health + item.health);
    }
}
