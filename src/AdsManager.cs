/*
 * Component with one private integer field and an empty Start method.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour
{
    private int CheckRewardAds;
    void Start()
    {
     
    }
   
}
