using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The explore button: a click opens the timeline; while this component is disabled clicks are ignored.
/// </summary>
public class OnClickWorkAround : MonoBehaviour, IPointerClickHandler
{
    public ChoicesManager choicesManager;

    public void OnPointerClick(PointerEventData eventData)
    {
        choicesManager.OpenTimelineScene();
    }
}
