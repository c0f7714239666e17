/*
 * Routes a click on a post to PhotoProperties: VR and ripple posts go to PhotoSelected, others to
 * SelectedNonVRPhoto.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PhotoSelection : MonoBehaviour, IPointerClickHandler {

    public PhotoProperties photoProperties;
    public bool photoInteractable = true;

    public void OnPointerClick(PointerEventData selectedComponent)
    {
        // Clicks are dropped while photoInteractable is false, which SelectedNonVRPhoto sets
        // during selection; SelectedPhoto has no such check.
        if (photoInteractable)
        {
            if (photoProperties.isVREvent || photoProperties.isButterflyEffectEvent)
            {
                photoProperties.PhotoSelected();
            }
            else
            {
                photoProperties.SelectedNonVRPhoto();
            }
        }

    }

    public void SelectedPhoto()
    {
        if (photoProperties.isVREvent || photoProperties.isButterflyEffectEvent)
        {
            photoProperties.PhotoSelected();
        }
        else
        {
            photoProperties.SelectedNonVRPhoto();
        }
    }
}
