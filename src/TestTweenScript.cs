/*
 * Plays the avatar-choice transition in two stages. MoveToNewPos moves and shrinks this object to
 * posToGoTo while fading the content and avatar groups out; on completion, MoveAvatarToPosistion
 * cross-fades selectedAvatar into fadeInImage, and FadeInAvatar reports gender to ChosenAvatar.
 * disableSceen stays on for the whole sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TestTweenScript : MonoBehaviour {

    public GameObject posToGoTo;
    public GameObject disableSceen;
    public CanvasGroup contentToFade;
    public CanvasGroup avatarToFade;
    public CanvasGroup selectedAvatar;
    public CanvasGroup fadeInImage;
    public Image textToFade;
    public ChosenAvatar chosenAvatar;
    public string gender;
    private float delayTime;

    [Header("Tweening Speeds")]
    public float generalTweenSpeed = 0.45f;
    public float timeToTakeAwayForDelay = 0.27f;
    public float avatarChangingSpeed = 0.2f;
    [Header("Avatar Properties")]
    public float avatarScale = 0.38f;

  public  void MoveToNewPos ()
    {
        disableSceen.SetActive(true);
        // Reset to transparent so the later fade-in always starts from zero.
        fadeInImage.alpha = 0;

        // Durations are in seconds, so the move, scale and fades take generalTweenSpeed (0.45 s).
        avatarToFade.DOFade(0, generalTweenSpeed);
 
        // Only the move carries the callback; the scale and fades share its duration, so all
        // finish together before stage two.
        this.gameObject.GetComponent<RectTransform>().DOMove(posToGoTo.transform.position, generalTweenSpeed, false).OnComplete(MoveAvatarToPosistion);

        this.gameObject.GetComponent<RectTransform>().DOScale(new Vector3(avatarScale, avatarScale, avatarScale), generalTweenSpeed);
        contentToFade.DOFade(0, generalTweenSpeed);
    }

    IEnumerator DelayChange()
    {
        while (delayTime < (generalTweenSpeed - timeToTakeAwayForDelay))
        {
            delayTime += Time.deltaTime;
            yield return null;
        }

        delayTime = 0;
        MoveAvatarToPosistion();
        yield return null;
    }

    void MoveAvatarToPosistion ()
    {

        selectedAvatar.DOFade(0, avatarChangingSpeed);
        fadeInImage.DOFade(1, avatarChangingSpeed).OnComplete(FadeInAvatar);

        fadeInImage.gameObject.SetActive(true);
    }

    void FadeInAvatar ()
    {
        // Reached about 0.65 s after MoveToNewPos with defaults: a 0.45 s move plus a 0.2 s
        // cross-fade.
        disableSceen.SetActive(false);
        chosenAvatar.AvatarSelected(gender);
    }
}
