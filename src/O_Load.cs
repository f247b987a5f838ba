/*
 * Loads targetScene on Start when goOnStart is set, either at once or in the background. The
 * background path holds scene activation until loadSec seconds have passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class O_Load : MonoBehaviour
{
    public string targetScene;
    public bool goOnStart = true;
    public bool isAsync;
    public float loadSec;
    AsyncOperation async;
    void Start()
    {
        if (goOnStart)
        {
            if (isAsync)
            {
                StartCoroutine(loadSceneAsync());
            }
            else
            {
                SceneManager.LoadScene(targetScene);
            }
        }
    }
    IEnumerator loadSceneAsync()
    {
        async = SceneManager.LoadSceneAsync(targetScene);
        // Loading continues while activation is held, so the switch happens at the later of load
        // completion and the delay.
        async.allowSceneActivation = false;
        if (!loadSec.Equals(0f))
        {
            yield return new WaitForSeconds(loadSec);
            async.allowSceneActivation = true;
        }
        else
        {
            async.allowSceneActivation = true;
        }
        
    }


}
