using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Brings up the game-over panel with its retry button; the scene wires the button to
/// GameManager.GoMainScene.
/// </summary>
public class GameoverManager : MonoBehaviour
{
    public GameObject GameOver_UI;
    public GameObject Panel_GameOver;
    public GameObject Btn_Retry;

    public void StartGameOverAnimaion()
    {
        GameOver_UI.SetActive(true);
        Panel_GameOver.GetComponent<Image>().DOFade(0.7f, 0.8f);
        Btn_Retry.GetComponent<RectTransform>().DOScale(Vector3.zero, 0f);
        Btn_Retry.GetComponent<RectTransform>().DOScale(Vector3.one, 0.5f).SetEase(Ease.InOutBack);
    }
}
