using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The parts of a quit or switch confirmation that offer the other character.
/// </summary>
public class QuitWindowProperties : MonoBehaviour
{
    public Text whyNotText;
    public Image characterAvatar;
    public Text playAsText;
}
