/*
 * Loads a named scene when asked, replacing the open scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public void StartLoadingScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
