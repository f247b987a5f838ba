/*
 * Launches the arrow toward a target. ReSet reads the saved tutorial, score and continue values
 * and picks a launch delay (MoveTime) and a speed, then starts StartMove. StartMove waits out the
 * delay, turns the arrow toward the target and sets CheckMove unless GameOver is set. FixedUpdate
 * moves the arrow toward the target while CheckMove is set. Higher TotalScore bands give faster
 * speed ranges, and from 3000 up the delay can reach StartTime. A first-time player gets an
 * immediate launch plus the looping tutorial hint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;

public class ArrowMove : MonoBehaviour
{
    public Transform Arrow_Head;
    public GameObject Img_TutorialAim;
    public GameObject Text_TutorialTouch;
    public GameObject Btn_GameStart_Block;
    public GameObject Btn_tutorial_Block;
    float Speed;
    public Transform target;
    Transform PartToRotate;
    float MoveTime;
    float TotalScore;
    bool CheckMove;
    float StartTime;
    int LowSpeed;
    int TutorialOn;
    bool GameOver;
    int ContinueStart;

    IEnumerator coroutine;
    
    void Start()
    {
        
        // Kept so StopMove can halt the pending launch; ReSet stores each instance it starts here.
        coroutine = StartMove();
       
        // A stored TutorialOn of 0 marks a player who has not finished the tutorial, so the
        // tutorial blocker button is shown.
        TutorialOn = ObscuredPrefs.GetInt("TutorialOn" , 0);
        if(TutorialOn == 0)
        {
            Btn_tutorial_Block.SetActive(true);
        }
        PartToRotate = this.transform;
        // Upper bound in seconds for the random launch delay in the slow case and in the bands
        // from 3000 up.
        StartTime = 5;
    }


    private void FixedUpdate()
    {
        if(CheckMove)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step. At Speed 30 with a 0.02 s step
            // the arrow advances at most 0.6 units per step, and MoveTowards stops it exactly on
            // the target.
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, Speed * Time.deltaTime);
        }
    }

   IEnumerator StartMove()
    {
        yield return new WaitForSeconds(MoveTime);
        // Keeping forward on the z axis and passing the direction as the up vector rotates the
        // sprite in the screen plane so its up axis points at the target.
        transform.rotation = Quaternion.LookRotation(Vector3.forward, target.position - PartToRotate.position);

        // A run that has ended still gets the rotation but never starts moving.
        if(!GameOver)
        {
            CheckMove = true;
        
        }


    }

    public void StopMove()
    {
        // Stops only the StartMove instance most recently stored in coroutine. A launch already
        // past its delay has set CheckMove, and this call does not clear it.
        StopCoroutine(coroutine);
    }

   IEnumerator StartTutorial()
    {
        yield return new WaitForSeconds(0.33f);
        this.gameObject.GetComponent<ArrowTouchManager>().UIOff();
        Img_TutorialAim.SetActive(true);

        // Places the pulsing hint on the arrow head at once. It then grows to five times its size
        // and fades out every 1.2 s, repeating forever.
        Img_TutorialAim.GetComponent<RectTransform>().DOMove(Arrow_Head.position, 0 ,false);
        Img_TutorialAim.GetComponent<RectTransform>().DOScale(Vector3.one *5, 1.2f).SetLoops(-1 , LoopType.Restart);
        Img_TutorialAim.GetComponent<Image>().DOFade(0, 1.2f).SetLoops(-1 , LoopType.Restart);

        Text_TutorialTouch.SetActive(true);
        Text_TutorialTouch.GetComponent<RectTransform>().DOMove(new Vector3(Arrow_Head.position.x + 1, Arrow_Head.position.y, Arrow_Head.position.z), 0, false);
        Text_TutorialTouch.GetComponent<Text>().DOFade(1, 0.6f).SetLoops(-1, LoopType.Yoyo);
        Btn_GameStart_Block.SetActive(false);
        Btn_tutorial_Block.SetActive(false);
        // The arrow launched with no delay has moved for about 0.33 s at this point and is halted
        // here, so it stays near where the hint was placed.
        CheckMove = false;
        
    }

    public void CheckMoveFalse()
    {
        CheckMove = false;
        
    }

    public void CheckMoveTrue()
    {
        CheckMove = true;
    }

    public void ArrowGameOverTrue()
    {
        GameOver = true;
    }

    public void ArrowGameOverFalse()
    {
        GameOver = false;
    }

    public void ReSet()
    {
        TutorialOn = ObscuredPrefs.GetInt("TutorialOn", 0);
        TotalScore = PlayerPrefs.GetFloat("TotalScore", 0f);
        ContinueStart = ObscuredPrefs.GetInt("ShowUI" , 0);
        
       if (TutorialOn == 0)
        {
            // Tutorial launch: no delay, base speed range, with the hint coroutine running
            // alongside.
            MoveTime = 0f;
            Speed = Random.Range(30f, 32f);
            StartCoroutine(coroutine = StartMove());
            StartCoroutine(StartTutorial());
            
        }

        else
        {
           

            // The integer overload excludes the upper bound, so values run 0 to 49 and the slow
            // case has a 1 in 50 chance.
            LowSpeed = Random.Range(0, 50);
            if (LowSpeed == 0)
            {
                if (TotalScore == 0)
                {
                    MoveTime = 0f;
                    Speed = Random.Range(30f, 32f);
                }
                else
                {
                    // Mixing an int and a float selects the float overload, so the delay is any
                    // value from 0 to 5 seconds, paired with a fixed slow speed of 10.
                    MoveTime = Random.Range(0, StartTime);
                    Speed = 10f;
                }

                
            }
            else
            {
                // A stored ShowUI of 1 is used once: rewriting it to 2 sends the next ReSet
                // through the score bands. The early return skips the second StartCoroutine at the
                // end.
                if(ContinueStart == 1)
                {
                    ObscuredPrefs.SetInt("ShowUI", 2);
                    MoveTime = 0f;
                    Speed = Random.Range(30f, 32f);
                    StartCoroutine(coroutine = StartMove());
                    return;
                }

                if (TotalScore == 0)
                {
                    MoveTime = 0f;
                    Speed = Random.Range(30f, 32f);
                }
                   
                else
                {

                    // Example: TotalScore 1500 falls in the 1000 to 2000 band, giving a 0 to 3 s
                    // delay and a speed of 33 to 36. A negative TotalScore matches no band and
                    // falls to the final else, which has the fastest range.
                    if (TotalScore > 0 && TotalScore < 200)
                    {
                        MoveTime = Random.Range(0f, 3);
                        Speed = Random.Range(30f, 32f);

                    }
                    else if (TotalScore >= 200 && TotalScore < 1000)
                    {
                        MoveTime = Random.Range(0f, 3);
                        Speed = Random.Range(32f, 34f);

                    }

                    else if (TotalScore >= 1000 && TotalScore < 2000)
                    {
                        MoveTime = Random.Range(0f, 3);
                        Speed = Random.Range(33f, 36f);

                    }

                    else if (TotalScore >= 2000 && TotalScore < 3000)
                    {
                        MoveTime = Random.Range(0f, 3);
                        Speed = Random.Range(34f, 38f);

                    }
                    else if (TotalScore >= 3000 && TotalScore < 4000)
                    {
                        MoveTime = Random.Range(0f, StartTime);
                        Speed = Random.Range(35f, 39f);

                    }

                    else if (TotalScore >= 4000 && TotalScore < 5000)
                    {
                        MoveTime = Random.Range(0f, StartTime);
                        Speed = Random.Range(36f, 40f);

                    }
                    else if (TotalScore >= 5000 && TotalScore < 6000)
                    {
                  
                        MoveTime = Random.Range(0f, StartTime);
                        Speed = Random.Range(37f, 41f);
                    }

                    else if (TotalScore >= 6000 && TotalScore < 7000)
                    {
                     
                        MoveTime = Random.Range(0f, StartTime);
                        Speed = Random.Range(38f, 42f);
                    }

                    else
                    {
                    
                        MoveTime = Random.Range(0f, StartTime);
                        Speed = Random.Range(39f, 43f);
                    }
                }
                   
                
            }
            
            // Stores the new instance so StopMove can cancel this launch before it starts moving.
            StartCoroutine(coroutine = StartMove());
        }

    }

    public void ContinueReset()
    {
       // Only sets a 2-second delay and the base speed without starting a launch. A later ReSet
       // call replaces both values.
       MoveTime = 2;
       Speed = Random.Range(30f, 32f);
    }

}
