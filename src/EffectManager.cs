/*
 * Animates feedback around a tap position. EffectOn scales in the hand-drawn line on the side
 * opposite the tap's x, places the percent text and score canvas there, scales in the stage score,
 * and moves the aim markers to the tap's height. EffectOff calls SetText on the percent text,
 * fades the arrow, shrinks the aim and lines, and pops the stage score before flying it to
 * EffectMovePos. MissOn places a pooled miss object at the tap, and ReSet restores the arrow
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EffectManager : MonoBehaviour
{
    [Header("--------------------GameObject--------------------")]
    public GameObject ArrowObj; //화살표 이미지
    public GameObject Text_Percent; //백분율 글씨
    public GameObject MissObj; //미스 이펙트
    public GameObject AimObj, AimBackObj; //에임
    public GameObject ScoreCanvas; //화면 효과 Canvas
    public GameObject Line, Line_1, Line2, Line2_1;
    public RectTransform HandDrawingLine_Right, HandDrawingLine_Left; //손그림 UI
    public RectTransform Text_StageScore;

    bool ChangeTimeScale;
    float TimeScaleValue;
    float MovePos_x, MovePos_y;

    int NoAds;

    int EffectNumber;
    Vector3 EffectMovePos, EffectMovePos2, TextStageScorePos;

    void Start()
    {
        // EffectMovePos is the world point the stage score flies to in EffectOff.
        // TextStageScorePos is the anchored spot it is put back to on every EffectOn.
        EffectMovePos = new Vector3(0, 4f, 0);
        EffectMovePos2 = new Vector3(-2f, 3.9f, 0);
        TextStageScorePos = new Vector3(-380, 856, 0);
    }

    #region 이펙트
    public void EffectOn(Vector3 MousePos) //성공이펙트 on
    {
        // A tap at x = 1.2 takes this branch: the left line scales in and the percent text sits at
        // x = -2. A tap at exactly x = 0 takes the else branch.
        if (MousePos.x > 0)
        {
            HandDrawingLine_Left.DOScale(Vector3.one * 0.5f, 0.4f).SetDelay(0.05f).SetEase(Ease.InOutBack);
            Text_Percent.GetComponent<RectTransform>().DOMove(new Vector3(-2, MousePos.y + 0.48f, 0), 0);
            ScoreCanvas.transform.position = new Vector3(-0.5f, MousePos.y + 0.9f, 100f);
        }
        else
        {
            HandDrawingLine_Right.DOScale(Vector3.one * 0.5f, 0.4f).SetDelay(0.05f).SetEase(Ease.InOutBack);
            Text_Percent.GetComponent<RectTransform>().DOMove(new Vector3(2, MousePos.y + 0.48f, 0), 0);
            ScoreCanvas.transform.position = new Vector3(0.5f, MousePos.y + 0.9f, 100f);
        }
        // Resetting the anchored position undoes the previous EffectOff's DOMove, so each hit
        // starts the score from the same spot.
        Text_StageScore.anchoredPosition = TextStageScorePos;
        Text_StageScore.DOScale(Vector3.one, 0.4f).SetDelay(0.1f).SetEase(Ease.InOutBack);
        Text_Percent.GetComponent<RectTransform>().DOScale(Vector3.one, 0.4f).SetDelay(0.1f).SetEase(Ease.InOutBack);

        AimObj.GetComponent<AimFade>().StartFade();

        AimObj.GetComponent<RectTransform>().position = new Vector3(0, MousePos.y, 0);
        AimBackObj.GetComponent<RectTransform>().position = new Vector3(0, MousePos.y, 0);
    }
    public void EffectOff() //성공이펙트 off
    {
        Text_Percent.GetComponent<PercentScript>().SetText();

        ArrowObj.GetComponent<SpriteRenderer>().DOFade(0, 0.3f);
        AimObj.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.4f).SetDelay(0.1f);
        AimBackObj.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.4f).SetDelay(0.1f);

        // The sequence grows the score to 1.8 over 0.3 s, then shrinks it to zero over 0.1 s. The
        // separate move starts at 0.2 s and overlaps both steps.
        Sequence seq = DOTween.Sequence();
        seq.Append(Text_StageScore.DOScale(Vector3.one * 1.8f, 0.3f).SetEase(Ease.OutBack));
        seq.Append(Text_StageScore.DOScale(Vector3.zero, 0.1f));
        Text_StageScore.DOMove(EffectMovePos, 0.3f).SetDelay(0.2f);

        HandDrawingLine_Right.DOScale(Vector3.zero, 0.2f).SetDelay(0.05f).SetEase(Ease.InBack);
        HandDrawingLine_Left.DOScale(Vector3.zero, 0.2f).SetDelay(0.05f).SetEase(Ease.InBack);

        Text_Percent.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.4f).SetDelay(0.3f).SetEase(Ease.InBack);
    }

    public void MissOn(Vector3 MousePos) //미스 이펙트
    {
        // The pool is keyed by the prefab's name, so the pulled object is placed at the tap with z
        // forced to 0.
        GameObject GO = ObjectPool.Instance.PullObject(MissObj.name);
        GO.transform.position = new Vector3(MousePos.x, MousePos.y, 0f);
    }
    #endregion

    #region 화살표 이미지 초기화
    public void ReSet()
    {
        // Zero-duration tweens apply alpha 1 and scale 0.5 at once, undoing EffectOff's fade.
        ArrowObj.GetComponent<SpriteRenderer>().DOFade(1, 0f);
        ArrowObj.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0f);
    }
    #endregion
}
