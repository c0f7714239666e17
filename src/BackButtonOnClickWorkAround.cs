using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The back button of the questions: a click steps back one question; while this component is disabled clicks are
/// ignored.
/// </summary>
public class BackButtonOnClickWorkAround : MonoBehaviour, IPointerClickHandler
{
    public ChoicesManager choicesManager;

    public void OnPointerClick(PointerEventData eventData)
    {
        choicesManager.PreviousQuestion();
    }
}
