/*
 * Each time this object is enabled, it hides itself again after six seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EraseLoading : MonoBehaviour {


    void OnEnable()
    {
        StartCoroutine(EraseLoadingUI());
    }

    IEnumerator EraseLoadingUI()
    {
        yield return new WaitForSeconds(6f);

        gameObject.SetActive(false);
    }
}
