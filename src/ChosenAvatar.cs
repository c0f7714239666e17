/*
 * Handles an avatar pick by hiding the app logo, this avatar and the other avatar, then passing
 * the chosen gender string unchanged to ChoicesManager.ChosenGender.
 */
using UnityEngine;

public class ChosenAvatar : MonoBehaviour
{
    [Header("Scripts")]
    public ChoicesManager choicesManager;
    public GameObject otherAvatar;

    [Space(10)]
    [Header("Scene Game Objects")]
    [SerializeField]
    private GameObject tomAvatar;
    [SerializeField]
    private GameObject miaAvatar;
    [SerializeField]
    private GameObject appLogo;

    public void AvatarSelected(string gender)
    {
        appLogo.SetActive(false);
        gameObject.SetActive(false);
        otherAvatar.SetActive(false);
        choicesManager.ChosenGender(gender);
    }
}
