/*
 * Drives HUD images and a gear counter text from counts that other scripts push in. UpdateGear
 * shows as many gear icons as the count, plus one matching character image. UpdateParts toggles
 * two part images by a numeric code. UpdateTotalGears copies a total into the linked RepairScreen
 * and the counter text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hud : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private Image[] refGearsIcons = new Image[3];
    [SerializeField] public Image[] refPartsImages = new Image[2];
    
    [SerializeField] private Image[] refCharacterImages = new Image[3];
    
    [SerializeField] private RepairScreen refRepairScreen;
    
    [SerializeField] private Text refTotalGearsText;
    
    [SerializeField] private int gearsNumber;
    [SerializeField] private int totalGears;
    
    /// <summary>
    /// Every icon and character image is hidden first, then shown again by count. For example, 2
    /// shows gear icons 0 and 1 and character image 1, while 0 leaves all of them hidden. The count
    /// must not exceed the length of either array.
    /// </summary>
    public void UpdateGear(int newGearsNumber)
    {
        gearsNumber = newGearsNumber;
        
        for (int i = 0; i < refGearsIcons.Length; i++)
        {
            refGearsIcons[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < refCharacterImages.Length; i++)
        {
            refCharacterImages[i].gameObject.SetActive(false);
        }
        
        if(gearsNumber >= 1) refCharacterImages[gearsNumber - 1].gameObject.SetActive(true);
        
        for (int i = 0; i < gearsNumber; i++)
        {
            
            refGearsIcons[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// RepairScreen passes 4 after a body repair and 3 after a leg repair; 2 and 1 hide those same
    /// images again.
    /// </summary>
    public void UpdateParts(int choice)
    {
        switch (choice)
        {
            case 4:
                Debug.Log("@ye");
                refPartsImages[0].gameObject.SetActive(true);
                break;
            
            case 3:
                Debug.Log("@ey");
                refPartsImages[1].gameObject.SetActive(true);
                break;
            
            case 2:
                refPartsImages[0].gameObject.SetActive(false);
                break;
            
            case 1:
                refPartsImages[1].gameObject.SetActive(false);
                break;
            
            default:
                Debug.Log("Default");
                break;
        }
    }

    public void UpdateTotalGears(int newTotalGearsNumber)
    {
        totalGears = newTotalGearsNumber;
        refRepairScreen.gearsNumber = newTotalGearsNumber;
        refTotalGearsText.text = totalGears + "x";
    }
}
