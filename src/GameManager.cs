/*
 * Loads the scene named GameScene, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public void GoMainScene()
    {
        SceneManager.LoadScene("GameScene"); //씬 이동
    }
}
