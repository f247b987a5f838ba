/*
 * Cycles the sprite on this object's Image through seven sprites. Each ChangeImage call shows the
 * sprite for CurrentBack, then advances it. After Bg7 the counter wraps to 1.
 */
using UnityEngine;
using DG.Tweening;

public class ChangeBackGround : MonoBehaviour
{
    // 이미지 변경
    UnityEngine.UI.Image CurrentBackGround;
    public Sprite Bg1;
    public Sprite Bg2;
    public Sprite Bg3;
    public Sprite Bg4;
    public Sprite Bg5;
    public Sprite Bg6;
    public Sprite Bg7;

    int CurrentBack;

    void Start()
    {
        // Starting at 2 makes the first call show Bg2, then Bg3 and so on through Bg7, then Bg1,
        // then Bg2 again.
        CurrentBack = 2;
        CurrentBackGround = GetComponent<UnityEngine.UI.Image>();
    }

    public void ChangeImage()
    {
        if (CurrentBack == 1)
        {
            CurrentBackGround.sprite = Bg1;
            CurrentBack++;
            return;
        }

        if(CurrentBack == 2)
        {
            CurrentBackGround.sprite = Bg2;
            CurrentBack++;
            return;
        }

        if (CurrentBack == 3)
        {
            CurrentBackGround.sprite = Bg3;
            CurrentBack++;
            return;
        }

        if (CurrentBack == 4)
        {
            CurrentBackGround.sprite = Bg4;
            CurrentBack++;
            return;
        }

        if (CurrentBack == 5)
        {
            CurrentBackGround.sprite = Bg5;
            CurrentBack++;
            return;
        }

        if (CurrentBack == 6)
        {
            CurrentBackGround.sprite = Bg6;
            CurrentBack++;
            return;
        }

        // Shows the last sprite and wraps, so the next call shows Bg1. A value outside 1 to 7
        // changes nothing.
        if (CurrentBack == 7)
        {
            CurrentBackGround.sprite = Bg7;
            CurrentBack = 1;
            return;
        }

    }
}
