/*
 * Keeps the attached object active until timeToDelayInteractivity seconds of frame time have
 * passed, then hides it, using a coroutine started in Start.
 */
using UnityEngine;

public class DelayScript : MonoBehaviour
{
    public float timeToDelayInteractivity;

    void Start()
    {
        gameObject.SetActive(true);
        StartCoroutine("CountDownTime");
    }

    System.Collections.IEnumerator CountDownTime()
    {
        // The field itself is reduced each frame and ends negative. A starting value of 0 still
        // waits one frame.
        while (timeToDelayInteractivity >= 0)
        {
            timeToDelayInteractivity -= Time.deltaTime;
            yield return null;
        }
        CloseWindow();
        yield return null;
    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }
}
