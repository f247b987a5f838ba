using DG.Tweening;
using UnityEngine;

public class O_TouchToPlayImag : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Pulses between the current scale and 1.1 forever, 0.8 seconds each way.
        transform.DOScale(1.1f, 0.8f).SetLoops(-1, LoopType.Yoyo);
    }
}
