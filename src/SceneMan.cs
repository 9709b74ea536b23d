/*
 * Loads the scene named MainScene, replacing the current one, when StartScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneMan : MonoBehaviour
{
    void Awake()
    {
    }
    void Start()
    {
         
    }

    public void StartScene()
    {
        SceneManager.LoadScene("MainScene");
    }
}
