// Replacement for the character kit's input block (not the kit itself): what the player or an AI asks for.
using System;

/// <summary>The character's input, written each frame by the player's controls or by an AI.</summary>
[Serializable]
public class CharacterInput
{
    public bool isAI;
    public float vertical;
    public bool isAim;
    public bool isShootHold;
}
