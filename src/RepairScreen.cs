/*
 * Runs a repair panel for one player at a time. ShowRepairScreen opens it for a given player, and
 * Update then reads buttons while it is open. Y repairs the body part and X the leg part; each
 * costs one gear and a point through the GameManager and lights a HUD part image. A closes the
 * panel, resyncs the gear count and re-enables the player's respawn. The gear count is shared with
 * Hud, which writes it through UpdateTotalGears.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class RepairScreen : MonoBehaviour
{
    

    [Header("References")]
    [SerializeField] private GameObject repairScreenHolder;

    [SerializeField] private GameObject repairTop;
    
    [SerializeField] private GameObject repairBottom;
    
    [SerializeField] private PlayerController refPlayer;

    [SerializeField] private Text gearNumberText;

    [SerializeField] private Hud refHud;

    [SerializeField] private string controller;

    /// <summary>
    /// Gears available for repairs. Hud.UpdateTotalGears and UpdateNbOfGears overwrite it from
    /// outside Update.
    /// </summary>
    public int gearsNumber = 9;

    /// <summary>
    /// Each part can be repaired at most once per opening; exit clears both flags.
    /// </summary>
    private bool isTopUpgraded = false;
    
    private bool isBottomUpgraded = false;

    private bool isOpen = false;

    private GameObject repairedPlayer;
    void Start()
    {
        repairScreenHolder.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(isOpen)
        {
            // Refreshed on every open frame so that outside writes to gearsNumber show up.
            gearNumberText.text = gearsNumber + "x ";

            if(!isTopUpgraded)
            {
                // A repair needs this screen's controller to match the repaired player's, the
                // part's durability to be exactly zero and a gear to spend.
                if (Input.GetButtonDown(controller + "XboxY") && controller == repairedPlayer.GetComponent<PlayerController>().controller && repairedPlayer.transform.Find("empty_HurtboxBody").GetComponent<PlayerPartsLife>().durability == 0 && gearsNumber > 0)
                {
                    Debug.Log("Le controller utilisé est" + controller);
                    GameObject.Find("GameManager").GetComponent<GameManager>().RemovePoint(repairedPlayer.tag);
                    gearsNumber--;
                    // Durability 1 moves the part out of the zero-durability state that the repair
                    // condition requires.
                    repairedPlayer.transform.Find("empty_HurtboxBody").GetComponent<PlayerPartsLife>().durability = 1;
                    gearNumberText.text = gearsNumber + "x ";
                    isTopUpgraded = true;
                    repairTop.SetActive(false);
                    // Code 4 shows HUD part image 0. UpdateTotalGears also writes the new count
                    // back into the Hud's RepairScreen reference.
                    refHud.UpdateParts(4);
                    refHud.UpdateTotalGears(gearsNumber);
                }

                
            }
            
            if(!isBottomUpgraded)
            {
                if (Input.GetButtonDown(controller + "XboxX") && controller == repairedPlayer.GetComponent<PlayerController>().controller && repairedPlayer.transform.Find("empty_HurtboxLeg").GetComponent<PlayerPartsLife>().durability == 0 && gearsNumber > 0)
                    {
                        Debug.Log("Le controller utilisé est" + controller);
                        GameObject.Find("GameManager").GetComponent<GameManager>().RemovePoint(repairedPlayer.tag);
                        gearsNumber--;
                        repairedPlayer.transform.Find("empty_HurtboxLeg").GetComponent<PlayerPartsLife>().durability = 1;
                        gearNumberText.text = gearsNumber + "x ";
                        // Code 3 shows HUD part image 1. Unlike the body repair, only this
                        // screen's count and text change here, not the Hud total.
                        refHud.UpdateParts(3);
                        UpdateNbOfGears(gearsNumber);
                        isBottomUpgraded = true;
                        repairBottom.SetActive(false);
                    }
                
            }

            
            //Exit

            if (Input.GetButtonDown(controller + "XboxA") && controller == repairedPlayer.GetComponent<PlayerController>().controller)
            {
                Debug.Log("Le controller utilisé est" + controller);
                isOpen = false;
                // For "c1" and "c2", this decrement is replaced just below by the GameManager's
                // stored count for that controller, set on both the Hud and this screen. Any other
                // controller keeps the decremented value.
                gearsNumber--;
                switch (controller)
                {
                    case "c1":
                        refHud.UpdateTotalGears(GameObject.Find("GameManager").GetComponent<GameManager>().gearsConk);
                        UpdateNbOfGears(GameObject.Find("GameManager").GetComponent<GameManager>().gearsConk);
                        break;
                    case "c2":
                        refHud.UpdateTotalGears(GameObject.Find("GameManager").GetComponent<GameManager>().gearsBepis);
                        UpdateNbOfGears(GameObject.Find("GameManager").GetComponent<GameManager>().gearsBepis);
                        break;
                    default:
                        Debug.Log("Default");
                        break;
                }

                
                // Restores both repair panels and flags so that the next opening offers both
                // repairs again.
                repairScreenHolder.SetActive(false);
                repairTop.SetActive(true);
                repairBottom.SetActive(true);
                isTopUpgraded = false;
                isBottomUpgraded = false;
                repairedPlayer.GetComponent<PlayerRespawn>().enabled = true;
            }
        }
        
    }

    /// <summary>
    /// Must be called before the screen does anything. Update acts only while isOpen is true, and
    /// it uses the stored player for its controller and durability checks.
    /// </summary>
    public void ShowRepairScreen(GameObject refPlayer)
    {
        Debug.Log(refPlayer.GetComponent<PlayerController>().controller);
        repairedPlayer = refPlayer;
        isOpen = true;
        repairScreenHolder.SetActive(true);
    }

    public void UpdateNbOfGears(int newTotalGearsNumber)
    {
        gearsNumber = newTotalGearsNumber;
        gearNumberText.text = gearsNumber + "x";
    }
}
