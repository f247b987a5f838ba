/*
 * Returns its object to ObjectPool one second after each activation, so pooled effects carrying it
 * remove themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EraseEffect : MonoBehaviour
{
    SpriteRenderer EffectRenderer;

    void Start()
    {
        EffectRenderer = gameObject.GetComponent<SpriteRenderer>();
    }

    private void OnEnable()
    {
        StartCoroutine(EraseObject()); //상자 터짐 이펙트 삭제
    }


    IEnumerator EraseObject()
    {
        yield return new WaitForSeconds(1f);
        ObjectPool.Instance.PushObject(gameObject);
    }   

}
