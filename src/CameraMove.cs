/*
 * StartCameraMove tweens this object to the given point over 0.2 seconds without snapping. The
 * point's z value is used as given.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CameraMove : MonoBehaviour
{
    Vector3 CameraPos;
    void Start()
    {
        
        CameraPos = new Vector3(0, 0, -10);
     
    }

    
    public void StartCameraMove(Vector3 MousePos)
    {

        transform.DOMove(MousePos, 0.2f, false);
        
    }

   IEnumerator StartEffectMove()
    {
        yield return new WaitForSeconds(0.3f);
        
    }

}
