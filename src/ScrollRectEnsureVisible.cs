using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

/// <summary>
/// Scrolls the timeline content so a chosen photo lines up with a marker transform, and runs the
/// photo select, change and removal steps in sequence through tween callbacks.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class ScrollRectEnsureVisible : MonoBehaviour
{
    [Header("Scripts")]
    public AnimationController animationController;

    [Space(10)]
    [Header("Animation Posistions")]
    public RectTransform _MaskTransform;
    public RectTransform _CenterMaskTransform;
    public RectTransform _OffsetRightMaskTransform;
    public RectTransform _OffsetLeftMaskTransform;
    public RectTransform _removalRightPosistion;

    [Space(10)]
    [Header("Event Screen Components")]
    public GameObject go;
    public QuestionController goQuestionController;

    //Variables to store multiple different types of components
    private ScrollRect mScrollRect;
    private RectTransform mScrollTransform;
    private RectTransform mContent;
    private RectTransform photoRectTransform;
    private RectTransform rectTransformPhotoChange;

    //Values to be stored and assigned
    private float storedYPos;
    private float originalXPos;

    //Animation properties that can be assigned within the inspector
    [Space(10)]
    [Header("Movement Speed Properties")]
    public float _AnimTime = 0.15f;
    public float fadeOutTime = 0.6f;
    public float photoMoveToSpeed = 0.5f;

    void Awake()
    {
        //Assign RectTransform characteristics from ScrollRect component
        mScrollRect = GetComponent<ScrollRect>();
        mScrollTransform = mScrollRect.transform as RectTransform;
        mContent = mScrollRect.content;
    }

    //Used to open the event pop up for the current photo
    public void CenterOnItem(RectTransform target)
    {
        // A zero-length move to the current x does not move anything; it only runs ShowWorking
        // through the tween's completion callback.
        target.DOLocalMoveX(target.transform.localPosition.x, 0).OnComplete(ShowWorking);
    }

    //Used to scaleUp the photo from timeline to selected position
    public void ScaleUpSelectedPhoto(RectTransform target)
    {
        photoRectTransform = target;
        storedYPos = target.transform.position.y;
        // The photo shifts left by a fifteenth of the screen width, for example 1080 / 15 = 72
        // pixels on a 1080-wide screen, and is centred vertically.
        target.DOMove(new Vector3(target.transform.position.x - Screen.width / 15, Screen.height / 2, 0), _AnimTime);
        // Interactivity comes back only once the scale tween ends, so taps during the animation
        // are ignored.
        target.DOScale(new Vector3(1, 1, 1), _AnimTime).OnComplete(() => ActivateInteractability());
    }

    //Used to enable onclick rect after the photo is clicked on
    private void ActivateInteractability()
    {
        PhotoProperties photoProperties = photoRectTransform.gameObject.GetComponent<PhotoProperties>();
        photoProperties.scrollRect.enabled = true;
        photoProperties.StartReEnablingButton();
    }

    //Used to scale down the photo from selected position to original timeline position
    public void ScaleDownSelectedPhoto(RectTransform target)
    {
        PhotoProperties photoProperties = target.gameObject.GetComponent<PhotoProperties>();

        // Photos selected from the left or right were only moved vertically, so only their y is
        // restored; others also undo the earlier shift left by Screen.width / 15.
        if (photoProperties.selectedFromTheLeftOrRight)
        {
            target.DOMove(new Vector3(target.transform.position.x, storedYPos, 0), _AnimTime);
            photoProperties.selectedFromTheLeftOrRight = false;
        }
        else if (!photoProperties.selectedFromTheLeftOrRight)
        {
            target.DOMove(new Vector3(target.transform.position.x + Screen.width / 15, storedYPos, 0), _AnimTime);
        }

        // Returns to the 0.7 timeline scale.
        target.DOScale(new Vector3(0.7f, 0.7f, 0.7f), _AnimTime).OnComplete(() => ResetPhoto());
    }

    //Used to reset the photo properties
    private void ResetPhoto()
    {
        // Reads photoRectTransform, the last photo scaled up, not the target passed in, so the two
        // must be the same photo.
        PhotoProperties photoProperties = photoRectTransform.gameObject.GetComponent<PhotoProperties>();
        photoProperties.StartReEnablingButton();
        photoProperties.scrollRect.enabled = true;
    }

    //Used to check when the event photo has been clicked and centered within the timeline
    public void CenterOnItemWithoutOpeningWindow(RectTransform target)
    {
        // The target centre and the marker centre are put into the same local space, so their
        // difference is how far the content must move.
        Vector3 selectedPosPoint = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(target));
        Vector3 selectedMaskPoint = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(_MaskTransform));
        Vector3 offset = selectedMaskPoint - selectedPosPoint;
        offset.z = 0f;
        if (!mScrollRect.horizontal) offset.x = 0f;
        if (!mScrollRect.vertical) offset.y = 0f;

        //Set the position to the temp Mask
        Vector3 contentPos = mContent.anchoredPosition3D + offset;

        // The photo marked with photo007_D sends the flow to the reverse check instead of the
        // forward one.
        if(target.gameObject.GetComponent<PhotoProperties>().photoPropertiesToChangeTo.Contains("photo007_D"))
        {
            // With zero duration the content jumps into place at once, and the callback still
            // runs.
            DOTween.To(
                () => mContent.anchoredPosition, x => mContent.anchoredPosition = x, new Vector2(contentPos.x, contentPos.y), 0f).OnComplete(() => ClearCurrentComponentWithReverseList());
        }
        else
        {
            DOTween.To(
                () => mContent.anchoredPosition, x => mContent.anchoredPosition = x, new Vector2(contentPos.x, contentPos.y), 0f).OnComplete(() => ClearCurrentComponent());
        }

        
    }

    //Sets the current component to null to allow the timeline to be clicked on once again
    private void ClearCurrentComponent()
    {
        AnimationController animationController = gameObject.GetComponent<AnimationController>();
        animationController.currentComponent = null;
        SharedData.INSTANCE.StartCheckingForButterflyEffect();
    }

    private void ClearCurrentComponentWithReverseList()
    {
        AnimationController animationController = gameObject.GetComponent<AnimationController>();
        animationController.currentComponent = null;
        SharedData.INSTANCE.StartCheckingForReverseButterflyEffect();
    }

    //Used to open the event pop up after the event rect has centered
    private void ShowWorking()
    {
        AnimationController animationController = gameObject.GetComponent<AnimationController>();
        // currentComponent has to be set before this runs; it is cleared at the end so the
        // timeline can be tapped again.
        PhotoProperties selectedPhoto = animationController.currentComponent.GetComponent<PhotoProperties>();
        go.SetActive(true);
        goQuestionController.Init();

        // Needs an object tagged TempWorkAround with a PhotoProperties component in the scene.
        PhotoProperties enlargedPhoto = GameObject.FindGameObjectWithTag("TempWorkAround").GetComponent<PhotoProperties>();

        // A photo that has been switched shows its switched values instead of its current timeline
        // ones.
        if (selectedPhoto.switchedTimelinePhoto != null)
        {
            enlargedPhoto.AssignPhotoValues(selectedPhoto.photoPropertiesToSwitchTo, selectedPhoto.isVREvent, selectedPhoto.isButterflyEffectEvent, 
                selectedPhoto.switchedTimelinePhoto, selectedPhoto.snapchatText.text, selectedPhoto.switchedPhotoDescription, selectedPhoto.switchedLikesValue, 
                selectedPhoto.profileUsername.text, selectedPhoto.vrFileSize, selectedPhoto.photoPropertiesToChangeTo);
        }
        else
        {
            enlargedPhoto.AssignPhotoValues(selectedPhoto.timelineName, selectedPhoto.isVREvent, selectedPhoto.isButterflyEffectEvent, selectedPhoto.timelinePhoto.sprite, selectedPhoto.snapchatText.text,
                selectedPhoto.textPhotoDescription.text, selectedPhoto.likesText.text, selectedPhoto.profileUsername.text, selectedPhoto.vrFileSize, selectedPhoto.photoPropertiesToChangeTo);
        }

        goQuestionController.SetUpSelectedVREventTitle();
        goQuestionController.SetupQuestionState();
        animationController.currentComponent = null;
    }

    //Used to scroll the timeline to the selected event photo
    public void GoToSelectedEventPhoto(RectTransform target)
    {
        Vector3 selectedPosPoint = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(target));
        Vector3 selectedMaskPoint = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(_MaskTransform));
        Vector3 offset = selectedMaskPoint - selectedPosPoint;
        offset.z = 0f;
        if (!mScrollRect.horizontal) offset.x = 0f;
        if (!mScrollRect.vertical) offset.y = 0f;

        Vector3 contentPos = mContent.anchoredPosition3D + offset;

        rectTransformPhotoChange = target;
        originalXPos = target.transform.position.x;

        DOTween.To(() => mContent.anchoredPosition, x => mContent.anchoredPosition = x, new Vector2(contentPos.x, contentPos.y), photoMoveToSpeed).OnComplete(() => FinishChangingTimeline());
    }

    //Activates the timeline property interactability
    private void FinishChangingTimeline()
    {
        rectTransformPhotoChange.GetComponent<PhotoProperties>().scrollRect.enabled = true;
        // Runs only after the scroll has finished, once the photo has settled in place.
        SharedData.INSTANCE.ReAssignPhotoTimelineNames();
        SharedData.INSTANCE.lastVREventPhoto = null;
    }

    //Used to center the photo to be updated and then start its photo change
    public void CenterOnUpdateItem(RectTransform target)
    {
        Vector3 selectedPosPoint = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(target));
        Vector3 selectedMaskPoint = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(_CenterMaskTransform));
        Vector3 offset = selectedMaskPoint - selectedPosPoint;
        offset.z = 0f;
        if (!mScrollRect.horizontal) offset.x = 0f;
        if (!mScrollRect.vertical) offset.y = 0f;

        Vector3 contentPos = mContent.anchoredPosition3D + offset;

        rectTransformPhotoChange = target;
        originalXPos = target.transform.position.x;

        DOTween.To(() => mContent.anchoredPosition, x => mContent.anchoredPosition = x, new Vector2(contentPos.x, contentPos.y), photoMoveToSpeed).OnComplete(() => StartPhotoChange());
    }

    //Used to start photo change once again
    public void StartPhotoChange()
    {
        PhotoProperties photoProperties = rectTransformPhotoChange.gameObject.GetComponent<PhotoProperties>();
        photoProperties.SwapToNewPhoto();

        // The change into photo008_D only fades out and ends at StopAtPhoto008, so the next event
        // check is never started from here.
        if (photoProperties.photoPropertiesToChangeTo.Contains("photo008_D"))
        {
            photoProperties.propertiesToFadeOut.DOFade(0f, fadeOutTime).OnComplete(() => StopAtPhoto008());
        }
        else
        {
            photoProperties.propertiesToFadeIn.DOFade(1f, fadeOutTime);
            photoProperties.propertiesToFadeOut.DOFade(0f, fadeOutTime).OnComplete(() => EndPhotoChange());
        }
    }

    private void StopAtPhoto008()
    {
        PhotoProperties photoProperties = rectTransformPhotoChange.gameObject.GetComponent<PhotoProperties>();
        // SwapToNewPhoto runs a second time here, after the fade.
        photoProperties.SwapToNewPhoto();
        photoProperties.scrollRect.enabled = true;
        SharedData.INSTANCE.ReAssignPhotoTimelineNames();
    }

    //Ends the photo change
    private void EndPhotoChange()
    {
        // Sets the old photo's alpha to zero, since its fade-out tween only acted on
        // propertiesToFadeOut.
        rectTransformPhotoChange.gameObject.GetComponent<PhotoProperties>().timelinePhoto.canvasRenderer.SetAlpha(0f);
        CheckNextEvent();
    }

    //Used to move an event photo to the removal position and then start removing it
    public void CenterOnRemovableItem(RectTransform target)
    {
        Vector3 selectedPosPoint = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(target));
        Vector3 selectedMaskPoint = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(_removalRightPosistion));
        Vector3 offset = selectedMaskPoint - selectedPosPoint;
        offset.z = 0f;
        if (!mScrollRect.horizontal) offset.x = 0f;
        if (!mScrollRect.vertical) offset.y = 0f;

        Vector3 contentPos = mContent.anchoredPosition3D + offset;

        rectTransformPhotoChange = target;
        originalXPos = target.transform.position.x;

        DOTween.To(() => mContent.anchoredPosition, x => mContent.anchoredPosition = x, new Vector2(contentPos.x, contentPos.y), photoMoveToSpeed).OnComplete(() => StartRemovingPhoto());
    }

    //Used to start removing the event photo
    private void StartRemovingPhoto()
    {
        rectTransformPhotoChange.gameObject.GetComponent<PhotoProperties>().thisPhotoComponent.DOFade(0f, fadeOutTime).OnComplete(() => CheckNextEventForRemoval());
    }

    //Used to start removing the idle photo
    public void StartRemovingIdlePhoto(RectTransform target)
    {
        rectTransformPhotoChange = target;
        rectTransformPhotoChange.gameObject.GetComponent<PhotoProperties>().thisPhotoComponent.DOFade(0f, fadeOutTime).OnComplete(() => CheckNextEventForRemoval());
    }

    //Used to return back to the shared data to check if the idle photo was the last to be removed
    private void CheckNextEventForRemoval()
    {
        rectTransformPhotoChange.gameObject.GetComponent<PhotoProperties>().scrollRect.enabled = true;
        // The object is destroyed before the reference is cleared and SharedData runs its check,
        // so that check no longer sees this photo.
        Destroy(rectTransformPhotoChange.gameObject);
        rectTransformPhotoChange = null;
        SharedData.INSTANCE.CheckReverseButterflyEffectRequired();
    }

    //Used to return back to the shared data to check if there are more event
    private void CheckNextEvent()
    {
        rectTransformPhotoChange.gameObject.GetComponent<PhotoProperties>().scrollRect.enabled = true;
        // Cleared before SharedData starts the next event, which may set rectTransformPhotoChange
        // again.
        rectTransformPhotoChange = null;
        SharedData.INSTANCE.StartCheckingForButterflyEffect();
    }

    //Used to check for the last three event photos and to stop the timeline once the last three photos have been updated
    public void StartFinalThreePhotosAnimation(RectTransform target)
    {
        Vector3 selectedPosPoint = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(target));
        Vector3 selectedMaskPoint = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(_OffsetLeftMaskTransform));
        Vector3 offset = selectedMaskPoint - selectedPosPoint;
        offset.z = 0f;
        if (!mScrollRect.horizontal) offset.x = 0f;
        if (!mScrollRect.vertical) offset.y = 0f;

        Vector3 contentPos = mContent.anchoredPosition3D + offset;

        rectTransformPhotoChange = target;
        originalXPos = target.transform.position.x;

        DOTween.To(() => mContent.anchoredPosition, x => mContent.anchoredPosition = x, new Vector2(contentPos.x, contentPos.y), photoMoveToSpeed).OnComplete(() => StartPhotoChangeIdle());
    }

    /// <summary>
    /// Starts the idle change straight away, with no scroll first.
    /// </summary>
    public void BeginPhoto008Change(RectTransform target)
    {
        rectTransformPhotoChange = target;
        StartPhotoChangeIdle();
    }

    //Used to start photoChange once again for when returning to the timeline
    public void StartPhotoChangeIdle()
    {
        PhotoProperties photoProperties = rectTransformPhotoChange.gameObject.GetComponent<PhotoProperties>();
        // The idle path ends in FinalCheckingButterflyEffect instead of
        // StartCheckingForButterflyEffect.
        rectTransformPhotoChange.gameObject.GetComponent<PhotoProperties>().SwapToNewPhoto();

        if (photoProperties.photoPropertiesToChangeTo.Contains("photo008_D"))
        {
            photoProperties.propertiesToFadeOut.DOFade(0f, fadeOutTime).OnComplete(() => StopAtPhoto008());
        }
        else
        {
            photoProperties.propertiesToFadeIn.DOFade(1f, fadeOutTime);
            photoProperties.propertiesToFadeOut.DOFade(0f, fadeOutTime).OnComplete(() => EndPhotoChangeIdle());
        }
    }

    //Used to end the photo change and stop the photoChange from looping
    private void EndPhotoChangeIdle()
    {
        rectTransformPhotoChange.gameObject.GetComponent<PhotoProperties>().timelinePhoto.canvasRenderer.SetAlpha(0f);
        CheckFinalEvents();
    }

    //Used to check for the last three events if more events are received then it continues to check until no more events are in the array list
    private void CheckFinalEvents()
    {
        rectTransformPhotoChange.gameObject.GetComponent<PhotoProperties>().scrollRect.enabled = true;
        rectTransformPhotoChange = null;
        SharedData.INSTANCE.FinalCheckingButterflyEffect();
    }

    //Moves an event photo to the left when the photo is first clicked on
    public void MoveOffsetLeft(RectTransform target)
    {
        photoRectTransform = target;

        Vector3 selectedPosPoint = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(target));
        Vector3 selectedMaskPoint = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(_OffsetLeftMaskTransform));
        Vector3 offset = selectedMaskPoint - selectedPosPoint;
        offset.z = 0f;
        if (!mScrollRect.horizontal) offset.x = 0f;
        if (!mScrollRect.vertical) offset.y = 0f;

        Vector3 contentPos = mContent.anchoredPosition3D + offset;

        storedYPos = target.transform.position.y;
        // The photo's vertical move and the content scroll run side by side over the same
        // _AnimTime, so both end together.
        target.DOMoveY(Screen.height / 2, _AnimTime);

        DOTween.To(
                () => mContent.anchoredPosition, x => mContent.anchoredPosition = x, new Vector2(contentPos.x, contentPos.y), _AnimTime);

        target.DOScale(new Vector3(1, 1, 1), _AnimTime).OnComplete(() => ActivateInteractability());
    }

    //Moves an event photo to the right when the photo is first clicked on
    public void MoveOffsetRight(RectTransform target)
    {
        photoRectTransform = target;

        Vector3 selectedPosPoint = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(target));
        Vector3 selectedMaskPoint = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(_OffsetRightMaskTransform));
        Vector3 offset = selectedMaskPoint - selectedPosPoint;
        offset.z = 0f;
        if (!mScrollRect.horizontal) offset.x = 0f;
        if (!mScrollRect.vertical) offset.y = 0f;

        Vector3 contentPos = mContent.anchoredPosition3D + offset;

        storedYPos = target.transform.position.y;
        target.DOMoveY(Screen.height / 2, _AnimTime);

        DOTween.To(
                () => mContent.anchoredPosition, x => mContent.anchoredPosition = x, new Vector2(contentPos.x, contentPos.y), _AnimTime);

        target.DOScale(new Vector3(1, 1, 1), _AnimTime).OnComplete(() => ActivateInteractability());
    }

    //Stores the world point position of targeted event photo
    private Vector3 GetWidgetWorldPoint(RectTransform target)
    {
        //Convert the position to a position to the local pivot
        Vector3 pivotOffset = new Vector3((0.5f - target.pivot.x) * target.rect.size.x, (0.5f - target.pivot.y) * target.rect.size.y, 0f);
        //Convert the local point to world point offset by the widget's position
        Vector3 localPoint = target.localPosition + pivotOffset;
        // Uses the parent's transform because localPosition is expressed in the parent's space.
        return target.parent.TransformPoint(localPoint);
    }

    //Retrieves the current targeted events position
    private Vector3 GetWorldPointInWidget(RectTransform target, Vector3 worldPoint)
    {
        return target.InverseTransformPoint(worldPoint);
    }
}
