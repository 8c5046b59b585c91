using UnityEngine;

/// <summary>
/// Brings the player back into play; the repair screen turns it on again when it closes.
/// </summary>
public class PlayerRespawn : MonoBehaviour
{
}
