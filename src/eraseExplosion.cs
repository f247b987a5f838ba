/*
 * Each time this object is enabled, it returns itself to ObjectPool after one second instead of
 * being destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class eraseExplosion : MonoBehaviour {

    void OnEnable()
    {
        StartCoroutine(EraseObject());
    }

    IEnumerator EraseObject()
    {
        yield return new WaitForSeconds(1f);
        ObjectPool.Instance.PushObject(gameObject);

    }
}
