/*
 * Steps through a menu screen, a narration screen and an info screen on successive presses of this
 * controller's A button or any key, then starts the game and removes itself. pressedTimes holds
 * the current step.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour
{
    int pressedTimes = 0;
    [Header("References")]
    [SerializeField] private GameManager refGameManager;

    [SerializeField] private GameObject menuScreen;
    
    [SerializeField] private GameObject narrationScreen;

    [SerializeField] private GameObject infosScreen;

    [SerializeField] private string controller;
    
    // Start is called before the first frame update
    void Start()
    {
        menuScreen.SetActive(true);

    }

    // Update is called once per frame
    public void Update()
    {
        // The else-if chain checks only one step per frame, so a single press advances exactly one
        // screen.
        if (pressedTimes == 0)
        {
            if (Input.GetButtonDown(controller + "XboxA") || Input.anyKeyDown)
            {
                pressedTimes += 1;
                menuScreen.SetActive(false);
                narrationScreen.SetActive(true);
            }
        }
        else if (pressedTimes == 1)
        {
            if (Input.GetButtonDown(controller + "XboxA") || Input.anyKeyDown)
            {
                pressedTimes += 1;
                narrationScreen.SetActive(false);
                infosScreen.SetActive(true);
            }
        }
        else if(pressedTimes == 2)
        {
            if (Input.GetButtonDown(controller + "XboxA") || Input.anyKeyDown)
            {
                // Destroying this object stops Update, so StartGame runs once.
                refGameManager.GetComponent<GameManager>().StartGame();
                Destroy(gameObject);
            }
        }
    }
}
