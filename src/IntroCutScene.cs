/*
 * Loads the scene named nextSceneName when Continue is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroCutScene : MonoBehaviour
{
    public string nextSceneName = "Internal_Main";

    public void Continue()
    {
        SceneManager.LoadScene(nextSceneName);
    }
}
