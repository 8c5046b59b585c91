using UnityEngine;

/// <summary>
/// Holds each player's total of gears and turns the game on when the menu ends.
/// </summary>
public class GameManager : MonoBehaviour
{
    public int gearsConk;
    public int gearsBepis;

    [Header("References")]
    [SerializeField] private GameObject refGame;

    public void StartGame()
    {
        refGame.SetActive(true);
    }

    public void RemovePoint(string tag)
    {
        switch (tag)
        {
            case "Conk":
                gearsConk--;
                break;
            case "Bepis":
                gearsBepis--;
                break;
        }
    }
}
