/*
 * Runs the choice shown after a miss. StartContinueAnimaion fades in the panel and scales in the
 * text and two buttons, staggered by 0.1 s. GiveUp hides the panel and starts the game-over
 * animation. ShowAds hides it and revives play: it clears the game-over flags, starts the
 * countdown, repositions, restores the arrow's opacity, cancels its pending launch and resets the
 * effects. ShowEndUI goes straight to the game-over animation and sets ArrowTouchManager's UI and
 * game-over flags.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ContinueManager : MonoBehaviour
{
    public GameObject PercentObj;
    public GameObject PositionManager;
    public GameObject EffectManager;
    public GameObject Arrow;
    public GameObject TargetObj;
    public GameObject Continue_UI;
    public GameObject Panel_Continue;
    public GameObject Text_Continue;
    public GameObject Btn_GiveUp;
    public GameObject Btn_ShowAds;
    public GameObject CountManager;
    public GameObject GameOverManager;
    public Text Yes;
    public Text No;
    int ShowUI;

    public void StartContinueAnimaion()
    {
        // This local shadows UnityEngine.Time inside the method and serves only as the shared
        // scale duration.
        float Time = 0.5f;
        Continue_UI.SetActive(true);
        Panel_Continue.GetComponent<Image>().DOFade(0.7f, 0.8f);
        Text_Continue.GetComponent<RectTransform>().DOScale(Vector3.one, Time).SetEase(Ease.InOutBack);
        Btn_GiveUp.GetComponent<RectTransform>().DOScale(Vector3.one, Time).SetDelay(0.1f).SetEase(Ease.InOutBack);
        Btn_ShowAds.GetComponent<RectTransform>().DOScale(Vector3.one, Time).SetDelay(0.2f).SetEase(Ease.InOutBack);
        Yes.DOFade(1f, 0.8f);
        No.DOFade(0.6f, 0.8f);
    }

    public void GiveUp()
    {
        Debug.Log("EndContinue");
        Continue_UI.SetActive(false);
        GameOverManager.GetComponent<GameoverManager>().StartGameOverAnimaion();
    }

    public void ShowAds()
    {
        Continue_UI.SetActive(false);
        PercentObj.GetComponent<PercentScript>().CheckGameOverFalse();
        CountManager.GetComponent<CountManager>().StartCount();
        PositionManager.GetComponent<positionManager>().SetPosition();
        Arrow.GetComponent<SpriteRenderer>().DOFade(1, 0);
        // Cancels any launch still waiting in StartMove, so the revived arrow does not start
        // moving during the countdown.
        Arrow.GetComponent<ArrowMove>().StopMove();
        TargetObj.GetComponent<TouchTarget>().CheckGameOverFalse();
        EffectManager.GetComponent<EffectManager>().ReSet();
    }

    public void ShowEndUI()
    {
        GameOverManager.GetComponent<GameoverManager>().StartGameOverAnimaion();
        // With UI_On set, taps on empty space no longer count as misses while the end screen is
        // up.
        Arrow.GetComponent<ArrowTouchManager>().UIOn();
        Arrow.GetComponent<ArrowTouchManager>().CheckGameOverTrue();
    }
}
