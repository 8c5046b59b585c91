using UnityEngine;

public class UIButtonSoundEvent : MonoBehaviour
{
    /// <summary>
    /// Both sources are private and not serialized, so Start must assign them before either handler
    /// plays.
    /// </summary>
    private AudioSource UI_Click;
    private AudioSource UI_ConfirmFeedback;

    private void Start()
    {
        UI_Click = GameObject.Find("UI_Click").GetComponent<AudioSource>();
        UI_ConfirmFeedback = GameObject.Find("UI_ConfirmFeedback").GetComponent<AudioSource>();
    }

    //Appelée quand la souris passe sur le bouton
    public void OnPointerEnter()
    {
        UI_Click.Play();
    }

    //Appelée quand on appuie sur le bouton
    public void OnPointerDown()
    {
        UI_ConfirmFeedback.Play();
    }
}
