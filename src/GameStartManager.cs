/*
 * Drives the title screen. Start plays the intro tweens and hides the purchase buttons according
 * to the stored NoAds value. It also enables the start button after one second.
 * Off_StartUIAnimation tweens the title UI away, and after 0.6 s either calls the arrow's ReSet
 * when the stored tutorial flag is 0 or starts the countdown. It then shows the stage and score
 * texts and deactivates the title root.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameStartManager : MonoBehaviour
{
    public AnimationCurve animCurve;
    public GameObject Title_UI;
    [Header("--------------------UI--------------------")]
    public GameObject CountManager;
    public GameObject Text_TotalScore, Text_StageScore, Text_Stage, Panel_Title;
    public RectTransform Text_Title;
    public GameObject Btn_Start, Btn_LeaderBoard, Btn_Rating, Btn_FaceBook;
    public Text Text_TapToStart; //Tap To Start
    public GameObject Btn_NoAds, Btn_ReStore;
    public GameObject Img_Title, Img_Arrow, Img_TouchA; //시작 애니메이션 & 3명사 이미지

    [Header("--------------------Game Obejcts--------------------")]
    public GameObject Arrow;

    int NoAds, TutorialOn;

    void Start() //시작 UI 애니메이션
    {
        var sPrefs = PlayerPrefs.GetInt("StartUI", 0);

        sPrefs = 0;

        if (sPrefs == 0) //처음 실행
        {
            PlayerPrefs.SetInt("StartUI", 1);
            On_StartUIAnimation();
            StartCoroutine(ActiveGameStartBtn());
        }
        if (sPrefs == 1) //재실행
        {
            Text_TotalScore.SetActive(true);
            Text_StageScore.SetActive(true);
            Text_Stage.SetActive(true);
            Title_UI.SetActive(false);
            CountManager.GetComponent<CountManager>().StartCount(); //시작 카운트 실행
        }
        // ObscuredPrefs reads from the anti-cheat encrypted prefs store rather than plain
        // PlayerPrefs. A value of 0 hides only restore, 1 hides both buttons, and any other value
        // leaves both visible.
        NoAds = ObscuredPrefs.GetInt("NoAds", 0);
        if (NoAds == 0) //No Ads 구매 전일 때 ReStore버튼 Off
        {
            Btn_ReStore.SetActive(false);
        }
        if (NoAds == 1) //No Ads 구매 이상일 때 버튼 Off
        {
            Btn_NoAds.SetActive(false);
            Btn_ReStore.SetActive(false);
        }
    }

    IEnumerator ActiveGameStartBtn()
    {
        // The start button is enabled one second after the intro begins. Off_StartUIAnimation
        // disables it again as its first step.
        yield return new WaitForSeconds(1f);
        Btn_Start.SetActive(true); //시작버튼 활성화
    }

    #region 시작UI 애니메이션 & 게임 실행
    public void On_StartUIAnimation() //시작 UI 애니메이션 On
    {
        float _AnimTime = 0.7f;

        Text_Title.DOScale(Vector3.one, _AnimTime).SetEase(Ease.InOutBack);
        // SetLoops(-1, Yoyo) pulses the alpha endlessly, so this tween runs until
        // Off_StartUIAnimation kills it.
        Text_TapToStart.GetComponent<Text>().DOFade(1, 1f).SetLoops(-1, LoopType.Yoyo);
        Text_TapToStart.GetComponent<RectTransform>().DOScale(Vector3.one, _AnimTime).SetDelay(0.1f).SetEase(Ease.InOutBack);
        // The three buttons slide to y = -650 with delays of 0, 0.2 and 0.4 s, so the last one
        // settles at 1.1 s.
        Btn_LeaderBoard.GetComponent<RectTransform>().DOAnchorPosY(-650f, _AnimTime).SetEase(Ease.InOutBack);
        Btn_Rating.GetComponent<RectTransform>().DOAnchorPosY(-650f, _AnimTime).SetDelay(0.2f).SetEase(Ease.InOutBack);
        Btn_FaceBook.GetComponent<RectTransform>().DOAnchorPosY(-650f, _AnimTime).SetDelay(0.4f).SetEase(Ease.InOutBack);

        Btn_NoAds.GetComponent<RectTransform>().DOScale(Vector3.one, _AnimTime).SetEase(Ease.InOutBack);
        Btn_ReStore.GetComponent<RectTransform>().DOScale(Vector3.one, _AnimTime).SetEase(Ease.InOutBack);

        Img_TouchA.GetComponent<RectTransform>().DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);
        Img_Arrow.GetComponent<RectTransform>().DOMoveX(0, 0.3f).SetDelay(0.2f);
        // The coroutine fires at 0.4 s, while the arrow slide (0.2 s delay plus 0.3 s) is still
        // running, and swaps the intro images for the title logo.
        StartCoroutine(ActiveOriginalLogo());
    }
    IEnumerator ActiveOriginalLogo()
    {
        yield return new WaitForSeconds(0.4f);
        Img_Title.GetComponent<Image>().DOFade(1, 0.1f);
        Img_Arrow.GetComponent<Image>().DOFade(0, 0.1f);
        Img_TouchA.GetComponent<Image>().DOFade(0, 0.2f);
    }

    public void Off_StartUIAnimation() //시작 UI 애니메이션 Off
    {
        float _AnimTime = 0.7f;

        Btn_Start.SetActive(false);
        Text_Title.DOScale(Vector3.zero, _AnimTime).SetEase(Ease.InBack);
        // DOKill(false) stops the looping fade on this Text without completing it. Otherwise the
        // endless yoyo would fight the fade to 0 below.
        Text_TapToStart.DOKill(false);
        Text_TapToStart.GetComponent<RectTransform>().DOScale(Vector3.zero, _AnimTime).SetEase(Ease.InOutBack);
        Text_TapToStart.GetComponent<Text>().DOFade(0, 0.8f);
        Panel_Title.GetComponent<Image>().DOFade(0, 0.8f);
        // The buttons drop to y = -1650, well below the -650 the intro placed them at.
        Btn_LeaderBoard.GetComponent<RectTransform>().DOAnchorPosY(-1650f, _AnimTime).SetEase(Ease.OutQuint);
        Btn_Rating.GetComponent<RectTransform>().DOAnchorPosY(-1650f, _AnimTime).SetEase(Ease.OutQuint);
        Btn_FaceBook.GetComponent<RectTransform>().DOAnchorPosY(-1650f, _AnimTime).SetEase(Ease.OutQuint);

        Btn_NoAds.GetComponent<RectTransform>().DOScale(Vector3.zero, _AnimTime).SetEase(Ease.InOutBack);
        Btn_ReStore.GetComponent<RectTransform>().DOScale(Vector3.zero, _AnimTime).SetEase(Ease.InOutBack);
        // The title image moves to world x = 5 following the inspector-set curve instead of a
        // built-in ease.
        Img_Title.GetComponent<RectTransform>().DOMoveX(5, 0.4f).SetEase(animCurve);
        StartCoroutine(ActiveFalseUI());
    }
    IEnumerator ActiveFalseUI()
    {
        // The 0.6 s wait is shorter than the 0.7 s tweens, so the title root is deactivated just
        // before they finish.
        yield return new WaitForSeconds(0.6f);
       
        // A value of 0, which is also the default when the key is unset, routes to the arrow's
        // ReSet. Any other value starts the countdown.
        TutorialOn = ObscuredPrefs.GetInt("TutorialOn", 0);
        if (TutorialOn == 0)
        {
            Arrow.GetComponent<ArrowMove>().ReSet(); //처음이면 튜토리얼 실행
        }
        else
        {
            CountManager.GetComponent<CountManager>().StartCount(); //처음이 아니라면 바로 카운트 시작
        }
        Text_Stage.SetActive(true);
        Text_TotalScore.SetActive(true);
        Text_StageScore.SetActive(true);
        Title_UI.SetActive(false);
    }
    #endregion
}
