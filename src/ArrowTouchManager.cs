/*
 * Handles taps on the arrow each frame. A mouse-down ray that hits an object tagged Arrow, while
 * no catch or game over is active, scores the catch by how close the tap is to the arrow head. It
 * passes that score to the percent text and the aim indicator, stops the arrow and advances the
 * stage. A ray that hits nothing, when not in the tutorial or a UI state, ends the run through the
 * continue, percent, target and effect managers. On release after a catch, effects clear after 0.2
 * s and, after 0.7 s, Restart repositions and relaunches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class ArrowTouchManager : MonoBehaviour
{
    [Header("--------------------GameManager--------------------")]
    public GameObject StageManager;
    public GameObject PositionManager;
    public GameObject EffectManager;
    public GameObject BackGroundManager;
    public GameObject ContinueManagerObj;
    public GameObject GameoverManager;

    [Header("--------------------GameObject--------------------")]
    public GameObject TargetObj;
    public GameObject AimObj;
    public GameObject TransitionImg;
    public GameObject CameraObj;
    public GameObject Arrow_Head;
    public GameObject Tutorial_Touch;
    public GameObject Tutorial_Aim;
    public Text Percent;
    public GameObject PercentObj;

    EffectManager EffectManagerComponent;
    Camera camera;
    int ShowUI;
    Vector3 MousePos;
    Vector3 HeadPos;
    bool CheckCatch;
    float Score;
    bool CheckGameOver;
    bool TouchBlock;
    int CheckTutorial;
    bool UI_On;
    Ray ray;
    RaycastHit hit;
    void Start()
    {
        CheckCatch = false;
        UI_On = true;
        // Clears the saved ShowUI at scene start, so ArrowMove's one-time continue launch runs
        // only after it is set to 1 again.
        ObscuredPrefs.SetInt("ShowUI", 0);
        CheckTutorial = ObscuredPrefs.GetInt("TutorialOn", 0);
        EffectManagerComponent = EffectManager.GetComponent<EffectManager>();
        camera = CameraObj.GetComponent<Camera>();
    }


    void Update()
    {


        if (Input.GetMouseButtonDown(0))
        {

            // Only a 3D physics raycast is used, so the arrow needs a 3D collider to be hit.
            ray = camera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    // CheckCatch and CheckGameOver stop a second tap from scoring again before
                    // Restart clears them.
                    if (hit.transform.CompareTag("Arrow") && CheckCatch == false && CheckGameOver == false)
                    {
                        if(CheckTutorial == 0)
                        {
                            // The first catch finishes the tutorial, saves that state and hides
                            // both hint objects.
                            ObscuredPrefs.SetInt("TutorialOn", 1);
                            CheckTutorial = 1;
                            Tutorial_Touch.SetActive(false);
                            Tutorial_Aim.SetActive(false);
                           
                        }

                        AudioManager.Instance().PlayCatchSound();
                        // Kills any running tweens on the arrow before the release shrink is
                        // started.
                        transform.DOKill();
                        CheckCatch = true;
                        HeadPos = Arrow_Head.transform.position;
                        MousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        // Vector2.Distance ignores z, so only the gap in the screen plane between
                        // the head and the tap counts.
                        float calc = Vector2.Distance(HeadPos, MousePos);
                        // Example: a distance of 1 gives (3.9 - 1) * 26 = 75.4. A distance of 0
                        // gives 101.4, which is capped to 100. A distance of 3.9 or more gives
                        // zero or less, which becomes 0.001.
                        Score = (3.9f - calc) * 26;
                        if (Score >= 100)
                        {
                            Score = 100;
                            ThirdPartyManager.Instance.UpdateAchievement("touch100");
                        }
                            

                        if (Score < 0)
                            Score = 0.001f;
                        // A tap below the head scores 100 whatever the distance.
                        if (HeadPos.y > MousePos.y)
                        {
                            Score = 100;
                            ThirdPartyManager.Instance.UpdateAchievement("touch100");
                        }
                           

                        EffectManagerComponent.EffectOn(MousePos);

                        Percent.GetComponent<PercentScript>().SetScore(Score);
                        AimObj.GetComponent<AimFade>().SetScore(Score);
                        // Halts the arrow where it was caught. StageManager then advances the
                        // stage.
                        this.gameObject.GetComponent<ArrowMove>().CheckMoveFalse();
                        StageManager.GetComponent<StageManager>().PlusStage();

                    }



                }

                else
                {
                    // Taps while a UI element is selected never count as a miss.
                    if (EventSystem.current.currentSelectedGameObject == null)
                    {


                        if (CheckTutorial == 0)
                        {
                            return;
                        }

                        // UI_On starts true and is cleared only by UIOff, so misses are ignored
                        // until that call.
                        if (UI_On == true)
                        {
                            
                            return;
                        }
                        // Miss path: fades the arrow out, flags game over on the percent text,
                        // arrow, target and this component, then plays the miss effect at the
                        // tap's world point.
                        AudioManager.Instance().PlayMissSound();
                        this.gameObject.GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
                        PercentObj.GetComponent<PercentScript>().CheckGameOverTrue();
                        ContinueManagerObj.GetComponent<ContinueManager>().ShowEndUI();
                        this.gameObject.GetComponent<ArrowMove>().ArrowGameOverTrue();
                        TargetObj.GetComponent<TouchTarget>().CheckGameOverTrue();
                        CheckGameOver = true;
                        Vector3 Targetpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        EffectManagerComponent.MissOn(Targetpos);


                    }

                

                }

        }
        
        // TouchBlock lets only one release start the clear-and-restart sequence. Restart clears it
        // 0.7 s later.
        if (Input.GetMouseButtonUp(0) && CheckCatch && TouchBlock == false)
        {
            TouchBlock = true;
            StartCoroutine(StartEffecOff()); 
            StartCoroutine(Restart());
            transform.DOKill();
            // The arrow shrinks to nothing over 0.5 s, finishing before Restart runs at 0.7 s.
            transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack);
        }
    }

    /// <summary>
    /// Tells the aim indicator the touch has ended, so it skips its shrink tweens, then turns
    /// effects off after 0.2 s.
    /// </summary>
    IEnumerator StartEffecOff()
    {
        AimObj.GetComponent<AimFade>().ClickCheck(false);
        yield return new WaitForSeconds(0.2f);
        EffectManager.GetComponent<EffectManager>().EffectOff();
    }
    IEnumerator Restart()
    {
        // Repositions, relaunches the arrow, resets effects and advances the background before
        // clearing the flags, so no new catch is accepted until then.
        yield return new WaitForSeconds(0.7f);
        PositionManager.GetComponent<positionManager>().SetPosition(); 
        this.gameObject.GetComponent<ArrowMove>().ReSet();
        EffectManager.GetComponent<EffectManager>().ReSet(); 
        BackGroundManager.GetComponent<BackGroundManager>().ChangeBackGround();
        TouchBlock = false;
        CheckCatch = false;
        CheckGameOver = false;
    }

    public void CheckGameOverTrue()
    {
        CheckGameOver = true;
    }

    public void CheckGameOverFalse()
    {
        CheckGameOver = false;
    }

    public void UIOff()
    {
        UI_On = false;
    }

    public void UIOn()
    {
        UI_On = true;
    }

   
}
