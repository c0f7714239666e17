using UnityEngine;

/// <summary>
/// Forwards clicks on a timeline item to the ScrollRectEnsureVisible on a parent. Every call does
/// nothing if no such parent exists.
/// </summary>
public class ScrollingTarget : MonoBehaviour {

    ScrollRectEnsureVisible _centerScript;
    AnimationController animControl;
    void Start()
    {
        // Cached once here, but most methods below look it up again, so they still work if the
        // item was moved under a different scroll rect after Start.
        _centerScript = gameObject.GetComponentInParent<ScrollRectEnsureVisible>();
    }

    public void ApplyCentering()
    {
        // Null when Start has not run yet or the item has no ScrollRectEnsureVisible above it.
        if (_centerScript != null)
        {
            _centerScript.CenterOnItem(transform as RectTransform);
            CheckSelectedState();
        }
    }
    public void ApplyCenteringWithoutOpeningWindow()
    {
        // Looked up again so this works even when it is called before Start has run.
        _centerScript = gameObject.GetComponentInParent<ScrollRectEnsureVisible>();
        if (_centerScript != null)
        {
            _centerScript.CenterOnItemWithoutOpeningWindow(transform as RectTransform);
            CheckSelectedState();
        }
    }

    public void ScalePhoto()
    {
        // Only one photo is tracked as selected at a time. Selecting another one scales the
        // previous photo back down first.
        MiscVariables miscVariables = MiscVariables.INSTANCE;

        PhotoProperties photo = gameObject.GetComponent<PhotoProperties>();
        _centerScript = gameObject.GetComponentInParent<ScrollRectEnsureVisible>();

        if (_centerScript != null)
        {
            //if there is no photo in the variable - initiating the variable
            if (miscVariables.currentlySelectedPhoto == null)
            {
                //scale up the photo
                _centerScript.ScaleUpSelectedPhoto(transform as RectTransform);
                //saving the data of the selected photo
                miscVariables.currentlySelectedPhoto = photo;
                // Runs after currentlySelectedPhoto is set, so that state is in place for this
                // second call.
                _centerScript.ScaleUpSelectedPhoto(transform as RectTransform);
            }
            //if the user presses a different photo their timeline name should be different
            else if (photo.timelineName != miscVariables.currentlySelectedPhoto.timelineName)
            {
                //descale the previous photo
                miscVariables.currentlySelectedPhoto.DeScaleCopyOfPhoto();
                //scale up the selected photo
                _centerScript.ScaleUpSelectedPhoto(transform as RectTransform);
                //saving the data of the selected photo
                miscVariables.currentlySelectedPhoto = photo;
            }
            
            // Runs even when the same photo is pressed again, so the selected animation is
            // refreshed.
            CheckSelectedState(); 
        }
    }

    public void DeScalePhoto()
    {
        _centerScript = gameObject.GetComponentInParent<ScrollRectEnsureVisible>();

        if (_centerScript != null)
        {
            //scale down the selected photo
            _centerScript.ScaleDownSelectedPhoto(transform as RectTransform);
            CheckSelectedState();
        }
    }

    //used in the final events
    public void StartAnimChangePhoto()
    {
        _centerScript = gameObject.GetComponentInParent<ScrollRectEnsureVisible>();

        if (_centerScript != null)
        {

            // Shares CenterOnUpdateItem with StartStaticAnimChangePhoto. The two differ only in
            // where they are called from.
            _centerScript.CenterOnUpdateItem(transform as RectTransform);

        }
    }

    public void StartAnimRemovePhoto()
    {
        _centerScript = gameObject.GetComponentInParent<ScrollRectEnsureVisible>();

        if (_centerScript != null)
        {

            _centerScript.CenterOnRemovableItem(transform as RectTransform);

        }
    }

    public void StartAnimRemoveIdlePhoto()
    {
        _centerScript = gameObject.GetComponentInParent<ScrollRectEnsureVisible>();

        if (_centerScript != null)
        {

            _centerScript.StartRemovingIdlePhoto(transform as RectTransform);

        }
    }

    public void SwapPhoto008()
    {
        _centerScript = gameObject.GetComponentInParent<ScrollRectEnsureVisible>();

        if (_centerScript != null)
        {

            _centerScript.BeginPhoto008Change(transform as RectTransform);

        }
    }

    //used in choice elements like the healthy or distracted events
    public void StartStaticAnimChangePhoto()
    {
        _centerScript = gameObject.GetComponentInParent<ScrollRectEnsureVisible>();

        if (_centerScript != null)
        {

            _centerScript.CenterOnUpdateItem(transform as RectTransform);

        }
    }

    //used after any choice event to go back to the original photo that triggered it
    public void GoBackToEventPhoto()
    {
        _centerScript = gameObject.GetComponentInParent<ScrollRectEnsureVisible>();

        if (_centerScript != null)
        {

            _centerScript.GoToSelectedEventPhoto(transform as RectTransform);

        }
    }

    //used for the final three photos tboy adds to the timeline
    public void StartAnimChangePhotoRelationShip()
    {
        _centerScript = gameObject.GetComponentInParent<ScrollRectEnsureVisible>();

        if (_centerScript != null)
        {

            _centerScript.StartFinalThreePhotosAnimation(transform as RectTransform);

        }
    }

    public void FixOffSetLeft()
    {
        _centerScript = gameObject.GetComponentInParent<ScrollRectEnsureVisible>();

        if (_centerScript != null)
        {

            _centerScript.MoveOffsetLeft(transform as RectTransform);

        }
    }

    public void FixOffSetRight()
    {
        _centerScript = gameObject.GetComponentInParent<ScrollRectEnsureVisible>();

        if (_centerScript != null)
        {

            _centerScript.MoveOffsetRight(transform as RectTransform);

        }
    }

    //function to turn on/ off the animation that plays on the selected or unselected photo
    void CheckSelectedState()
    {
        // Only the nearest parent AnimationController is used. Items without one get no
        // selected-state animation.
        if (gameObject.GetComponentInParent<AnimationController>())
        {
            animControl = gameObject.GetComponentInParent<AnimationController>();
            animControl.SwitchComponent(gameObject);
        }
    }

}
