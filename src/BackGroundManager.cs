/*
 * Cross-fades seven full-screen images in a fixed cycle. Each ChangeBackGround call fades the
 * current image out and the next one in over 0.4 s with an ease-in curve, then advances
 * CurrentBack. After Bg7, CurrentBack wraps back to Bg1.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BackGroundManager : MonoBehaviour
{
    public Image Bg1;
    public Image Bg2;
    public Image Bg3;
    public Image Bg4;
    public Image Bg5;
    public Image Bg6;
    public Image Bg7;

    int CurrentBack;
    float FadeTime;
  
    void Start()
    {
        FadeTime = 0.4f;
       
        // Assumes Bg1 is the visible image when the scene starts, since the first call fades Bg1
        // out.
        CurrentBack = 1;
        
    }

    public void ChangeBackGround()
    {
        
        // Example: with CurrentBack at 3, the call fades Bg3 out, fades Bg4 in and leaves 4. Each
        // branch returns, so only one step happens per call.
        if(CurrentBack == 1)
        {
            Bg1.DOFade(0, FadeTime).SetEase(Ease.InQuad);
            Bg2.DOFade(1, FadeTime).SetEase(Ease.InQuad);
            CurrentBack++;
            return;
        }

        if (CurrentBack == 2)
        {
            Bg2.DOFade(0, FadeTime).SetEase(Ease.InQuad);
            Bg3.DOFade(1, FadeTime).SetEase(Ease.InQuad);
            CurrentBack++;
            return;
        }

        if (CurrentBack == 3)
        {
            Bg3.DOFade(0, FadeTime).SetEase(Ease.InQuad);
            Bg4.DOFade(1, FadeTime).SetEase(Ease.InQuad);
            CurrentBack++;
            return;
        }

        if (CurrentBack == 4)
        {
            Bg4.DOFade(0, FadeTime).SetEase(Ease.InQuad);
            Bg5.DOFade(1, FadeTime).SetEase(Ease.InQuad);
            CurrentBack++;
            return;
        }

        if (CurrentBack == 5)
        {
            Bg5.DOFade(0, FadeTime).SetEase(Ease.InQuad);
            Bg6.DOFade(1, FadeTime).SetEase(Ease.InQuad);
            CurrentBack++;
            return;
        }

        if (CurrentBack == 6)
        {
            Bg6.DOFade(0, FadeTime).SetEase(Ease.InQuad);
            Bg7.DOFade(1, FadeTime).SetEase(Ease.InQuad);
            CurrentBack++;
            return;
        }



        // Wraps from the seventh image back to the first. A CurrentBack outside 1 to 7 matches no
        // branch and changes nothing.
        if (CurrentBack == 7)
        {
            Bg7.DOFade(0, FadeTime).SetEase(Ease.InQuad);
            Bg1.DOFade(1, FadeTime).SetEase(Ease.InQuad);
            CurrentBack = 1;
            return;
        }

    }

}
