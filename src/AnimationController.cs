/*
 * Tracks which UI object is currently open and clears it when asked.
 */
using UnityEngine;
using DG.Tweening;

public class AnimationController : MonoBehaviour
{
    public GameObject currentComponent;

    public void SwitchComponent(GameObject newComponent)
    {
        if (currentComponent == null)
        {
            currentComponent = newComponent;
        }
        else if(currentComponent == newComponent)
        {
            // Selecting the object that is already open clears it, so a repeated selection acts as
            // a toggle.
            currentComponent = null;
        }
        else
        {
            currentComponent = newComponent;
        }
    }

    public void CloseOpenWindow()
    {
        if(currentComponent != null)
        {
            currentComponent = null;
        }
    }
}
