using UnityEngine;

/// <summary>
/// Names the controller that drives this player, "c1" or "c2": the prefix of its button names.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public string controller;
}
