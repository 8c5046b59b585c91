using UnityEngine;

/// <summary>
/// The durability of one part of a player, body or legs; 0 is a broken part.
/// </summary>
public class PlayerPartsLife : MonoBehaviour
{
    public int durability;
}
